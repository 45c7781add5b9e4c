// A source that sets an NPC's heart rate from outside its AI (a scripted scare); the NPC keeps the one that applies to it.
using UnityEngine;

namespace TalvaTix
{
    public class BPMOverriderSource : MonoBehaviour
    {
    }
}
