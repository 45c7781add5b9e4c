/*
 * Jitters the object's local position around its starting point while Shake is true, and snaps it
 * back once Shake turns false.
 */
using UnityEngine;
using System;

namespace TalvaTix
{
    public class ScreenShaker : ExtendedBehavior
    {
        public bool Shake;
        public float ShakeAmount = 1.0f;
        private bool _prev = false;
        private Vector3 _originalPosition;

        void Awake()
        {
            _originalPosition = transform.localPosition;
        }

        void Update()
        {
            if (Shake)
            {
                Vector3 radomTarget = _originalPosition + UnityEngine.Random.insideUnitSphere * ShakeAmount;
                // With deltaTime as t, a 60 fps frame moves only about 0.017 of the way toward the
                // random offset.
                transform.localPosition = Vector3.Slerp(_originalPosition, radomTarget, Time.deltaTime);
            }
            // Acts only on a change of Shake, so the position is restored once rather than every
            // frame.
            if (_prev != Shake)
            {
                _prev = Shake;
                if (!_prev)
                {
                    transform.localPosition = _originalPosition;
                }
            }
        }
    }
}
