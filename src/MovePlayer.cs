/*
 * Drives the car forward along z every frame and, while turning is allowed, steers it sideways
 * from device tilt. Start picks sliding and steering factors from GameManager.curCar, and x-axis
 * limits from the level and car; Update combines them into a new position. A coroutine started in
 * Start samples tilt every 0.15 seconds and plays a random screech clip when the tilt swings
 * sharply across centre.
 */
using UnityEngine;
using System.Collections;

public class MovePlayer : MonoBehaviour {
	/// <summary>
	/// Static, so its value is shared by every instance and persists across scene loads.
	/// </summary>
	public static float speed = 100;
	public static bool touchingKaideLeft;
	public static bool touchingKaideRight;
	public float rotateSpeed;
	public float smoothRot;
	public bool canTurn;
	Rigidbody rb;
	Transform _transform;
	public float rotForce;
	private float screechTresh = 0.08f;
	float oldAcc;
	public AudioClip[] screeches;
	AudioSource aSource;
	Vector3 steeredPos;
	float xSpeed;
	float slideVar = 0;
	float rotVar = 0;
	float leftBarrier = 0;
	float rightBarrier = 0;
	Vector3 moveVec = Vector3.zero;
	// Use this for initialization
	void Start () {
		_transform = transform;
		touchingKaideLeft = false;
		touchingKaideRight = false;
		rb = GetComponent<Rigidbody>();
		aSource = GetComponent<AudioSource>();
		StartCoroutine(CheckAcc());
		// Any car index other than 0 to 2 leaves both factors at 0, which stops all sideways
		// motion.
		switch(GameManager.curCar){
		case 0 :
			slideVar = 5.5f;
			rotVar = 0.85f;
			break;
		case 1 :
			slideVar = 4f;
			rotVar = 1.2f;
			break;
		case 2 :
			slideVar = 3f;
			rotVar = 1.2f;
			break;
		}
		// Mover controls
		switch(GameManager.Instance.levelNumber){
		case 1 :
			// level 1 controls
			if(GameManager.curCar == 2){
//				MERC-SPEEDWAY
				leftBarrier = -287.26f;
				rightBarrier = -270.35f;
			}else{
//				NORMAL BARRIER-SPEEDWAY
				leftBarrier = -288.34f;
				rightBarrier = -269.38f;
			}
			break;
		case 2 :
			// level 2 controls
			if(GameManager.curCar == 2){
				//				MERC-DESERT
				leftBarrier = -287.54f;
				rightBarrier = -269.95f;
			}else{
				//				NORMAL BARRIER-DESERT
				leftBarrier = -288.34f;
				rightBarrier = -269.01f;
			}
			break;
		case 3 :
			// level 3 controls
			if(GameManager.curCar == 2){
				//				MERC-GRAVEYARD
				leftBarrier = -287.28f;
				rightBarrier = -270.58f;
			}else{
				//				NORMAL BARRIER-GRAVEYARD
				leftBarrier = -288.14f;
				rightBarrier = -269.69f;
			}
			break;
		case 4 :
			// level 4 controls
			if(GameManager.curCar == 2){
				//				MERC-HIGHWAY
				leftBarrier = -286.39f;
				rightBarrier = -269.52f;
			}else{
				//				NORMAL BARRIER-HIGHWAY
				leftBarrier = -287.3f;
				rightBarrier = -268.6f;
			}
			break;
		}
	}
	void  Update (){
		if(canTurn){
			// Sideways velocity builds up from tilt by at most 0.6 per frame: a tilt of 0.05 adds
			// 0.3. The total is held within plus or minus slideVar, so car 0 tops out at 5.5.
			xSpeed += Mathf.Clamp(Input.acceleration.x * 6f, -0.6f, 0.6f);
			xSpeed = Mathf.Clamp(xSpeed, -slideVar, slideVar);
			steeredPos = _transform.position + _transform.right * Mathf.Clamp(Input.acceleration.x, -0.35f, 0.35f) * rotateSpeed * rotVar * Time.deltaTime;
			moveVec.x = steeredPos.x + xSpeed * Time.deltaTime;
			// A step past either barrier is dropped and x stays where it was, rather than being
			// clamped to the edge.
			if(moveVec.x < leftBarrier || moveVec.x > rightBarrier){
				moveVec.x = _transform.position.x;
			}
			moveVec.y = _transform.position.y;
			moveVec.z = transform.position.z + speed * Time.deltaTime;
			_transform.position = moveVec;
		}else{
			_transform.position = new Vector3(_transform.position.x,_transform.position.y,_transform.position.z + speed * Time.deltaTime);
		}
	}
	IEnumerator CheckAcc () {
		while(true){
        oldAcc = Input.acceleration.x;
        // Comparing the tilt before and after this wait detects a swing; a reading of exactly 0
        // before the wait triggers nothing.
        yield return new WaitForSeconds(0.15f);
        if(canTurn == true){
	        //if previously tilted left
	        if(oldAcc < 0){
		        //if tilt has swung past the threshold to the right
		        if(Input.acceleration.x > screechTresh){
			        aSource.PlayOneShot(screeches[ Random.Range(0, screeches.Length) ] );
		        }
	        }
	        //if previously tilted right
	        if(oldAcc > 0 ){
		        //if tilt has swung past the threshold to the left
		        if(Input.acceleration.x < -screechTresh){
			        aSource.PlayOneShot(screeches[ Random.Range(0, screeches.Length) ] );
		        }
	        }
        }
    }
    }
}
