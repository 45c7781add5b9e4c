/*
 * Per-bone correction applied after mirroring. It scales each quaternion component by its factor,
 * where -1 flips a sign, and then rotates the transform by offsetEulers in its own local space.
 */
using UnityEngine;

public class MirroringHackOffSet : MonoBehaviour
{
    public Vector3 offsetEulers;
    public bool allowMovementAnimation;

    public float quatXMod = 1f;
    public float quatYMod = 1f;
    public float quatZMod = 1f;
    public float quatWMod = 1f;
    public void ApplyTo(Transform inTrans)
    {
        Quaternion eq = inTrans.localRotation;
        eq.x *= quatXMod;
        eq.y *= quatYMod;
        eq.z *= quatZMod;
        eq.w *= quatWMod;
        inTrans.localRotation = eq;

        inTrans.Rotate(offsetEulers,Space.Self);
    }
}
