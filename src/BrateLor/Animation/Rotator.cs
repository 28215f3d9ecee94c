/*
 * Spins its object every frame: the local speed turns it about its own axes, then the world speed
 * turns it about the global axes, in degrees per second.
 */
using System;
using UnityEngine;

namespace BrateLor.Animation
{
    [Serializable()]
    public class Rotator : MonoBehaviour
    {

        public Vector3 worldRotationSpeed;
        public Vector3 localRotationSpeed;

        void Awake()
        {
		
        }
	
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

            // Self-rotation.
            transform.Rotate(localRotationSpeed * Time.deltaTime, Space.Self);

            // World-rotation.
            transform.Rotate(worldRotationSpeed * Time.deltaTime, Space.World);

        }

    }

}
