// Marks the root of a level's graphics (the meshes seen by Amanda's camera), which the debug tools batch, toggle or move as a whole.
using UnityEngine;

namespace TalvaTix
{
    public class GraphicsRoot : MonoBehaviour
    {
    }
}
