using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class MyFollow : MonoBehaviour
    {
        
        [SerializeField] private Transform target;            // The target object to follow

        [SerializeField] private float distance;                  // How far to stay behind the target


        /// <summary>
        /// Throws if no target is assigned and no object is tagged Player.
        /// </summary>
        private void Start()
        {
            // if no target specified, look for the player
            if (target == null)
            {
                target = GameObject.FindGameObjectWithTag("Player").gameObject.transform;
            }
        }


        // Update is called once per frame
        private void LateUpdate()
        {
            // early out if we don't have a target
            if (!target)
            {
                return;
            }
            // Only the axis that matters follows: z for a Player target, y for a HeliCopter, while
            // the other axes keep the camera's own values.
            if (target.gameObject.tag == "Player")
            {
                gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, target.position.z + distance);
            }
            else if(target.gameObject.tag=="HeliCopter")
            {
                gameObject.transform.position = new Vector3(transform.position.x, target.position.y - distance, transform.position.z );
            }

        }
    }
}
