/*
 * Points Amanda's first-person camera at a target when triggered. The direct transform wins;
 * otherwise the first object marked with the tag is used. With neither set, the target stays null
 * and null is written to the camera.
 */
using static MendelTools;
using UnityEngine;
using TalvaTix;

namespace TalvaTix
{
    public class SetAmandaLookAtTargetAction : TriggerableAction
    {
        [Header("Leave (both) empty to stop look-at")]
        public Transform LookTarget;
        public MarkedObjectTag TargetTag;

        public enum LookAtMode
        {
            LookAt,
            MoveTo
        }

        /// <summary>
        /// Private and not serialized, so it keeps LookAt unless code changes it; LookAt writes
        /// LookTarget and MoveTo writes MoveTarget.
        /// </summary>
        LookAtMode Mode = LookAtMode.LookAt;

        public override void TriggerAction(ActorController triggerer = null)
        {
            Transform target = null;

            // Without Amanda's game view nothing happens.
            if (GameViewController.AmandaGameView != null)
            {
                if (LookTarget != null)
                {
                    target = LookTarget;
                }
                else if (TargetTag != null)
                {
                    GameObject g = MendelTools.BehaviorRegister.GetFirstGameObjectsMarkedWith(TargetTag);
                    if (g != null)
                    {
                        target = g.transform;
                    }
                    else
                    {
                        // When the tag finds no object, the error is logged and null is still
                        // written to the camera.
                        Debug.LogError("No object found with tag " + TargetTag.name);
                    }
                }

                // If the view has no FirstPersonCamera component, nothing is written.
                FirstPersonCamera camera = GameViewController.AmandaGameView.GetComponent<FirstPersonCamera>();

                if (camera != null)
                {
                    if (Mode == LookAtMode.LookAt)
                    {
                        camera.LookTarget = target;
                    }
                    if (Mode == LookAtMode.MoveTo)
                    {
                        camera.MoveTarget = target;
                    }
                }
            }
        }
    }
}
