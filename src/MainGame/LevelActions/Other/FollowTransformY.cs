/*
 * Each LateUpdate, after all Update calls, it moves this object to the target's position plus
 * Offset and, if Rotate is set, copies the target's right axis.
 */
using UnityEngine;

namespace TalvaTix
{
    public class FollowTransformY : ExtendedBehavior
    {
        public Transform FollowTarget = null;

        public bool Rotate = false;

        public Vector3 Offset = Vector3.zero;

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        // Update is called once per frame
        void LateUpdate()
        {
            if (FollowTarget != null)
            {
                // Offset is in world space and does not turn with the target: (0,1,0) keeps the
                // object one unit above it.
                transform.position = FollowTarget.position + Offset;

                if (Rotate)
                {
                    transform.right = FollowTarget.right;
                }
            }
        }
    }
}
