/*
 * Drives mirrored or copied bone rotations every frame. Each transform under this object is turned
 * into a relative path, looked up in the symmetry set, and the matching opposite transform gets
 * its rotation.
 */
using System;
using UnityEngine;

/// <summary>
/// MIRROR_DOWN_IN_PLACE writes inside this rig. COPY_LEFT_RIGHT writes onto the same or opposite
/// paths under otherCopyTarget.
/// </summary>
public enum MirrorTesterMode
{
    //live tiem
    MIRROR_DOWN_IN_PLACE,
    COPY_LEFT_RIGHT
}
public class MirrorPoseTester : MonoBehaviour
{
    public GenericRigSymmetryBindingSet symmset;
    public MirrorTesterMode mode;
    public Transform otherCopyTarget;
    public bool actuallyMirror = true;
    void Update()
    {
        // GetComponentsInChildren includes this transform itself. Its relative path is empty, so
        // the lookup returns empty and it is skipped.
        Transform[] allCh = GetComponentsInChildren<Transform>();
            
        foreach (Transform t in allCh)
        {
            Transform targ = t;
            Side s;
            // givePathIfNotSymm makes unpaired centre bones map to their own path. In copy mode
            // they then drive the same-named bone on otherCopyTarget.
            string sym = symmset.GetOppositeFor(GenericRigSymmetryBindingSet.GetRelativeTransformPath(transform, targ), out s, givePathIfNotSymm:true);
            if (mode == MirrorTesterMode.MIRROR_DOWN_IN_PLACE)
            {
                if (s != Side.Left) continue; //skip right, they're filled in automatically by the left overriding them
            }
            if (sym != string.Empty)
            {
                // Paths are resolved under this rig in mirror mode and under otherCopyTarget in
                // copy mode.
                Transform sourceForCopyMode = mode == MirrorTesterMode.MIRROR_DOWN_IN_PLACE ? transform : otherCopyTarget;
                Transform symmTran = sourceForCopyMode.Find(sym);
                
                // A bone whose name starts with this prefix is redirected so the two hierarchy
                // roots are paired instead.
                if (targ.name.StartsWith( "Alien:Reference"))
                {
                    targ = transform.root;
                    symmTran = sourceForCopyMode.root; //can't find by name to it's right
                }

                if (actuallyMirror)
                {
									// y and z axis inverted for rotation comes from rules of reflection
                    Quaternion mirQuat = new Quaternion(targ.localRotation.x, -targ.localRotation.y, -targ.localRotation.z, targ.localRotation.w);
                    // Negating y and z of the local rotation is the reflection that negates the
                    // local x axis.
                    symmTran.transform.localRotation = mirQuat;
                    var hack = targ.GetComponent<MirroringHackOffSet>();

                    if (hack != null)
                    {
                        // The per-bone correction is applied after the mirrored rotation has been
                        // written.
                        hack.ApplyTo(symmTran);
                    }
                }
                else
                {
                    //copy only
                    symmTran.transform.rotation = targ.rotation;
                }
            }

        }
    }
}
