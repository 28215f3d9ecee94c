using UnityEngine;

public class MoveForward : MonoBehaviour {

		public float speed;


	// Use this for initialization
	void Start () {
		
		}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime makes speed a per-second rate, so movement does not depend on frame
		// rate.
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}
}
