// Marks the collider of a humanoid body that can be hit; KillZones only react to colliders carrying it.
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// Has no members; only its presence on a collider matters.
    /// </summary>
    public class HitCollider : MonoBehaviour
    {
    }
}
