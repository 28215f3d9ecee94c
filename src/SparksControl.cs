/*
 * Emits sparks for 0.2 seconds on request, then hands its transform back to the car pooler's spark
 * stack.
 */
using UnityEngine;
using System.Collections;

public class SparksControl : MonoBehaviour {
    private ParticleEmitter pe;
    private Transform trans;

    // Use this for initialization
    void Start () {
        pe = GetComponent<ParticleEmitter>();
        trans = transform;
		
	}
	
	/// <summary>
	/// Needs Start to have run first, since pe is set there.
	/// </summary>
	public void SetParticles () {
        pe.emit = true;
        StartCoroutine(StopEmitting());
	}

    IEnumerator StopEmitting()
    {
        yield return new WaitForSeconds(0.2f);
        pe.emit = false;
        CarPooler.Instance.PushToSparkStack(trans);
    }
}
