/*
 * Records the starting local position and world rotation. Every LateUpdate it snaps the locked
 * local axes back to them, after animation and Update changes.
 */
using UnityEngine;

public class LocalPosForceFreeze : MonoBehaviour
{
    Vector3 origPos;
    Quaternion origRot;

    public bool lockRot;
    public bool lockX = true;
    public bool lockY = true;
    public bool lockZ = true;
    void Start()
    {
        origPos = transform.localPosition;
        // Rotation is stored in world space, so the lock holds the world orientation even when the
        // parent turns.
        origRot = transform.rotation;
    }

    private void LateUpdate()
    {
        var absoluteLocalPosTouse = transform.localPosition;
        if(lockX) absoluteLocalPosTouse.x = origPos.x;
        if(lockY) absoluteLocalPosTouse.y = origPos.y;
        if(lockZ) absoluteLocalPosTouse.z = origPos.z;
        transform.localPosition = absoluteLocalPosTouse;
        if(lockRot) transform.rotation = origRot;
    }
}
