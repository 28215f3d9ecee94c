using UnityEngine;

/// <summary>
/// A traffic car; its colliders are children on layer 9. Out of play it waits at the pooler.
/// </summary>
public class CarMove : MonoBehaviour {
	public int health = 100;
	public int reward = 10;
	public bool inPlay;
	float speed;
	int hp;

	void Update () {
		if(inPlay)
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	/// <summary>
	/// Puts the car in play there, at full health.
	/// </summary>
	public void Drive(Vector3 position, Quaternion rotation, float speed)
	{
		transform.position = position;
		transform.rotation = rotation;
		this.speed = speed;
		hp = health;
		inPlay = true;
	}

	/// <summary>
	/// True only on the hit that destroys the car: it then leaves play and its reward is banked.
	/// </summary>
	public bool DecreaseHealth(int damage)
	{
		if(!inPlay)
			return false;
		hp -= damage;
		if(hp > 0)
			return false;
		TeleportContact();
		GameManager.Instance.CarDestroyed(reward);
		return true;
	}

	public void HitByTank(Vector3 direction, float power, int damage)
	{
		if(!DecreaseHealth(damage) && inPlay)
			transform.position += direction * power;
	}

	/// <summary>
	/// Leaves play and goes back to the pool.
	/// </summary>
	public void TeleportContact()
	{
		inPlay = false;
		transform.position = CarPooler.Instance.transform.position;
	}
}
