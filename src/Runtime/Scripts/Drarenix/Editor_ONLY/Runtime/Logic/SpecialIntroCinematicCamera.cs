// Marks a camera of the intro cinematics (UI cameras such as UICamera_haldintexts) that the runtime optimizer prewarms and may render through a render texture.
using UnityEngine;

namespace TalvaTix
{
    public class SpecialIntroCinematicCamera : MonoBehaviour
    {
    }
}
