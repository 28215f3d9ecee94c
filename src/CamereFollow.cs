/*
 * Keeps the camera trailing the player: each late frame it eases toward a point 40 units out and
 * 30 units above, then turns to face the player.
 */
using UnityEngine;

public class CamereFollow : MonoBehaviour {
	
	public Transform player;
	
	public float offset;

	public float offsety;

	Transform _transform;

	Vector3 pos;

	public float smoothFollow;

	public float smoothLook;

	public float res;

	Vector3 newPos = Vector3.zero;
	// Use this for initialization
	void Start () 
	{
		_transform = this.transform;
	}

	void Update2()
	{
	}
	// Update is called once per frame
	void LateUpdate () 
	{

        pos = player.position + (_transform.position - player.position).normalized * 40;
        newPos.x = pos.x;
        // The value is always below Clamp's lower bound, so this yields the player's height plus
        // 30; for example, 5 becomes 35.
        newPos.y = Mathf.Clamp(player.position.y, player.position.y + 30, 9999);
        newPos.z = pos.z;

        _transform.position = Vector3.Lerp(_transform.position, newPos,Time.deltaTime*smoothFollow);
        _transform.rotation = Quaternion.Slerp(_transform.rotation, Quaternion.LookRotation(player.position - _transform.position), Time.deltaTime * smoothLook);

    }
}
