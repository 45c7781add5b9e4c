// A waiting spot at a MapLocation for one character (or anybody when Unspecified).
using UnityEngine;

namespace TalvaTix
{
    public class NPCPlacement : MonoBehaviour
    {
        public Characters Character;

        public Vector3 Position
        {
            get { return transform.position; }
        }
    }
}
