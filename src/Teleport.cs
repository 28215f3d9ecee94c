/*
 * Keeps this trigger dist ahead of the player on z and tells layer-9 cars that touch it.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {
 
	private Transform trans;

	private Transform playerTrans;
	private Vector3 pos;
	public float dist;

	private Vector3 poolLoc = new Vector3(-999, -999, -999);

	void Start () {
		trans = transform;
		pos = trans.position;
	}
	/// <summary>
	/// Must be called before the first Update, which reads playerTrans.
	/// </summary>
	public void Initialize(Transform trans)
	{
		playerTrans = trans;
	}
	void Update () {
		// y stays at its starting value.
		pos.x = trans.position.x;
		pos.z = playerTrans.position.z + dist;
		trans.position = pos;
		 
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer != 9)
			return;
		other.transform.parent.GetComponent<CarMove> ().TeleportContact ();
    }
}
