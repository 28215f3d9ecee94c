using UnityEngine;

namespace BrateLor.VFX
{
    /// <summary>
    /// Watches the particle systems of this object and its children, and raises
    /// onParticleSystemsDeadEvent once when none of them is alive any more.
    /// </summary>
    [System.Serializable]
    public class ParticleSystems : MonoBehaviour
    {

        public event System.Action onParticleSystemsDeadEvent;
        ParticleSystem[] particleSystems;
        bool dead;

        protected virtual void Awake()
        {

            particleSystems = GetComponentsInChildren<ParticleSystem>();

        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

        protected virtual void LateUpdate()
        {

            if (dead)
            {
                return;
            }

            foreach (ParticleSystem system in particleSystems)
            {
                if (system.IsAlive())
                {
                    return;
                }
            }

            dead = true;
            if (onParticleSystemsDeadEvent != null)
            {
                onParticleSystemsDeadEvent();
            }

        }

    }

}
