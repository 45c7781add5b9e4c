// A tag asset: level objects carry it (MarkedObject) so actions find them across scenes, and tagged events carry it.
using UnityEngine;

public class MarkedObjectTag : ScriptableObject
{
}
