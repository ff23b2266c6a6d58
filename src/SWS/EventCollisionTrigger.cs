using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

namespace SWS
{
	/// <summary>
	/// Invokes UnityEvents for OnTriggerEnter and OnCollisionEnter respectively.
	/// </summary>
    public class EventCollisionTrigger : MonoBehaviour
    {
        /// <summary>
        /// UnityEvent to invoke over collisions.
        /// </summary>
        public UnityEvent myEvent;
        /// <summary>
        /// Toggle the event over trigger.
        /// </summary>
        public bool onTrigger = true;
        /// <summary>
        /// Toggle the event over collision.
        /// </summary>
        public bool onCollision = true;

        /// <summary>
        /// onTrigger and onCollision let one component fire the event on triggers, on collisions,
        /// or on both.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (!onTrigger) return;
            myEvent.Invoke();
        }

        void OnCollisionEnter(Collision other)
        {
            if (!onCollision) return;
            myEvent.Invoke();
        }

		/// <summary>
		/// Apply a constant physical force.
		/// </summary>
		/// <param name="power">Power of the explosive.</param>
		public void ApplyForce(int power)
        {
            Vector3 explosionPos = transform.position;
            float radius = 5f;
            // Every collider within 5 units is affected, including this object's own.
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
            foreach (Collider hit in colliders)
            {
                //reset navhit
                navMove nav = hit.GetComponent<navMove>();
                if (nav != null)
                {
                    // Path movement and the NavMeshAgent are shut off and the collider made solid,
                    // so physics can take over the object.
                    nav.Stop();
                    hit.GetComponent<NavMeshAgent>().enabled = false;
                    hit.isTrigger = false;
                }
                //apply physical force
                Rigidbody rb = hit.GetComponent<Rigidbody>();
                // The force falls off toward the 5-unit radius. The upward modifier of 100 throws
                // objects upward.
                if (rb != null) rb.AddExplosionForce(power, explosionPos, radius, 100);
            }
        }
    }
}
