/*
 * Plays audio events when the owning trigger fires. Emitters found by tag and one directly
 * attached emitter can both be played on the same trigger. The attached emitter is kept from
 * starting or stopping on its own, so this action alone decides when it plays. A context-menu
 * helper renames the GameObject after the attached emitter's event.
 */
using FMODUnity;
using UnityEngine;

namespace TalvaTix.Audio
{
    /// <summary>
    /// This is a specialized TriggerableAction that plays audio events.
    /// </summary>
    public class PlayOneShotAudioAction : TriggerableAction
    {
        [Tooltip("Plays OneShotAudioAction on given emitter")]
        public StudioEventEmitter AttachedEmitter;
        [Tooltip("Plays oneshot action on ALL emitters marked with specified tag, cross-scene")]
        public MarkedObjectTag EmittersWithTag;
        public bool SetSoundPosition;
        [Tooltip("Use position of another transform, leave empty to use transform of the components ")]
        public GameObject OverrideSoundPosition;

        /// <summary>
        /// Setting both game events to None means the attached emitter reacts to no lifecycle event
        /// of its own, so it plays only through TriggerAction.
        /// </summary>
        private void Awake()
        {
            if (AttachedEmitter != null)
            {
                AttachedEmitter.PlayEvent = EmitterGameEvent.None;
                AttachedEmitter.StopEvent = EmitterGameEvent.None;
            }
        }

        public override void TriggerAction(ActorController triggerer = null)
        {
            // Playback is skipped while the application is quitting.
            if (ExtendedBehavior.ApplicationQuitting)
                return;
            
            // Tagged emitters are looked up on every trigger, so emitters registered later are
            // included; they are played as they are, with no position override.
            if (EmittersWithTag != null)
            {
                var emittersWithTag = MendelTools.BehaviorRegister.GetAllComponentsMarkedWith<StudioEventEmitter>(EmittersWithTag);
                for (int i = 0; i < emittersWithTag.Length; i++)
                {
                    emittersWithTag[i].Play();
                }
            }

            if (AttachedEmitter != null)
            {
                // The override is reassigned on every trigger, so clearing OverrideSoundPosition
                // takes effect on the next play.
                AttachedEmitter.OverrideGameObject = OverrideSoundPosition;
                AttachedEmitter.Play();
            }
        }

        [ContextMenu("Rename based on FmodEvent")]
        public void RenameBasedOnFmodInstance()
        {
            if (!string.IsNullOrEmpty(AttachedEmitter.Event))
            {
                // The last segment of the event path becomes the name, so "event:/SFX/Door/Open"
                // gives "Open"; a path with no slash is used whole.
                var eventPath = AttachedEmitter.Event.Split('/');
                var rename = eventPath[eventPath.Length - 1];
                name = rename;
            }
        }
    }
}
