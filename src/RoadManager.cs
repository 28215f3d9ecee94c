using UnityEngine;

/// <summary>
/// Keeps the road endless: each check entered moves the rearmost part ahead of the frontmost.
/// </summary>
public class RoadManager : MonoBehaviour {
	public static RoadManager Instance;
	public Transform[] roadParts;
	public float partLength;

	void Awake () {
		Instance = this;
	}

	public void RoadCheckEntered ()
	{
		Transform rear = roadParts[0];
		Transform front = roadParts[0];
		foreach(Transform part in roadParts)
		{
			if(part.position.z < rear.position.z)
				rear = part;
			if(part.position.z > front.position.z)
				front = part;
		}
		rear.position = front.position + Vector3.forward * partLength;
	}
}
