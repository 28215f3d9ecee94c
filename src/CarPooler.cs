using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out the traffic cars that are out of play, sparks from a stack, and explosions.
/// </summary>
public class CarPooler : MonoBehaviour {
	public static CarPooler Instance;
	public CarMove[] cars;
	public Transform[] sparks;
	public GameObject explosion;
	Stack<Transform> sparkStack = new Stack<Transform>();

	void Awake () {
		Instance = this;
		foreach(Transform spark in sparks)
			sparkStack.Push(spark);
	}

	/// <summary>
	/// An idle car is put there and drives at speed. With none idle, no car is given.
	/// </summary>
	public void GiveCar(Vector3 position, Quaternion rotation, float speed, int lane)
	{
		foreach(CarMove car in cars)
		{
			if(!car.inPlay)
			{
				car.Drive(position, rotation, speed);
				return;
			}
		}
	}

	/// <summary>
	/// A spark goes to the point on the hit car and emits; with the stack empty, none is given.
	/// </summary>
	public void GiveSpark(Vector3 point, Transform hitTrans)
	{
		if(sparkStack.Count == 0)
			return;
		Transform spark = sparkStack.Pop();
		spark.parent = hitTrans;
		spark.position = point;
		spark.GetComponent<SparksControl>().SetParticles();
	}

	public void PushToSparkStack(Transform spark)
	{
		spark.parent = transform;
		sparkStack.Push(spark);
	}

	public void GiveExp(Vector3 point)
	{
		Instantiate(explosion, point, Quaternion.identity);
	}
}
