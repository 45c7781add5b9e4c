/*
 * Holds a lights-on flag, on and off materials, and a target renderer; it defines no methods.
 */
using UnityEngine;

public class LightsActivation : MonoBehaviour
{
    public bool lightsOn;

    public Material lightsOnMaterial;
    public Material lightsOffMaterial;
    public Renderer lightsObject;
}
