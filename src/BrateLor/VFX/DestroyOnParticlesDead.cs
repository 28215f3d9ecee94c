/*
 * Destroys its game object once the ParticleSystems base raises its particle-systems-dead event;
 * each lifecycle method just calls the base version.
 */
using UnityEngine;

namespace BrateLor.VFX
{
    [System.Serializable]
    public class DestroyOnParticlesDead : ParticleSystems
    {

        public DestroyOnParticlesDead()
        {
        }

        protected override void Awake()
        {

            base.Awake();

        }

        protected override void Start()
        {

            base.Start();

            // Subscribed only after base.Start has run; the handler destroys the whole object.
            onParticleSystemsDeadEvent += onParticleSystemsDead;
        }

        void onParticleSystemsDead()
        {

            Destroy(gameObject);

        }

        protected override void Update()
        {

            base.Update();

        }

        protected override void LateUpdate()
        {

            base.LateUpdate();

        }

    }

}
