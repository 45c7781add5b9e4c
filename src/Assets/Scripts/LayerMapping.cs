using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Maps some LayerMasks to a globally accessible location. In principle this is more or less duplicating
/// unity's globally accessible layer mask list, but in practice it provides more clear access.
/// </summary>

public sealed class LayerMapping : MonoBehaviour
{
	public LayerMask npcLayer;
	public LayerMask alienLayer;

    // Use this for initialization
    private void Awake()
    {
        Layers.npc = npcLayer;
        Layers.alien = alienLayer;
    }


}
