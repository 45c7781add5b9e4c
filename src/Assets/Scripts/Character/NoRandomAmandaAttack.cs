// Placed in a level where the Xeno must not attack Amanda at a random time: while it is active, the scripted random attack is off.
using UnityEngine;

public class NoRandomAmandaAttack : MonoBehaviour
{
    public static NoRandomAmandaAttack current;

    private void OnEnable()
    {
        current = this;
    }

    private void OnDisable()
    {
        if (current == this)
        {
            current = null;
        }
    }
}
