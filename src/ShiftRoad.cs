/*
 * Reports trigger entries by layer-8 colliders to the road manager.
 */
using UnityEngine;

public class ShiftRoad : MonoBehaviour {
	public Transform roadPart;
	public int roadNmbr;

	float timeDelay = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 8 && Time.time > timeDelay)
		{
			RoadManager.Instance.RoadCheckEntered ();
			// Ignores further entries for two seconds after each report.
			timeDelay = Time.time + 2;
		}
	}
}
