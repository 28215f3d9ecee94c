/*
 * Destroys its game object `time` seconds after Start; Invoke finds the private destroy method
 * through its name string.
 */
using UnityEngine;

namespace BrateLor.Gameplay
{
    [System.Serializable]
    public class DestroyAfterTime : MonoBehaviour
    {

        public float time = 2f;

        void Awake()
        {
	
        }
	
        void Start()
        {
            Invoke("destroy", time);
        }
	
        void Update()
        {
        }

        void destroy()
        {
            Destroy(gameObject);
        }

    }

}
