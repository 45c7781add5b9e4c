// Something the Xeno shies away from (a flare, an alarm): while it is within Radius of the Xeno, the Xeno's AI avoids moving towards it.
using UnityEngine;

namespace TalvaTix
{
    public class XenoRepellent : ExtendedBehavior
    {
        public float Radius = 10f;

        public bool Repels(Vector3 position)
        {
            return isActiveAndEnabled && Vector3.Distance(transform.position, position) < Radius;
        }
    }
}
