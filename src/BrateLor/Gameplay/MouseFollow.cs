using System;
using UnityEngine;

namespace BrateLor.Gameplay
{
    [Serializable()]
    public class MouseFollow : MonoBehaviour
    {

        public float speed = float.MaxValue;

        void Awake()
        {
	
        }
	
        void Start()
        {
	
        }

        void Update()
        {

            Vector3 p = Input.mousePosition;

            // Distance from camera.
            p.z = -Camera.main.transform.localPosition.z;

            // The Lerp factor is deltaTime × speed, and Lerp clamps it to 1. With the default
            // float.MaxValue the object snaps to the cursor each frame, and stays put while
            // deltaTime is zero.
            transform.position = Vector3.Lerp(transform.position, Camera.main.ScreenToWorldPoint(p), Time.deltaTime * speed);

        }

    }

}
