/*
 * Keeps a static GUID-keyed registry of enabled actions: enabling adds each one and hooks it via
 * Register, disabling removes and unhooks it; hooked triggers log the GUID into the set being
 * recorded.
 */
using TalvaTix;
using System.Collections.Generic;
using UnityEngine;

namespace TaldaRix
{
    public abstract class PelvebexRegisteredAction : ExtendedBehavior
    {
        public abstract void Register();
        public abstract void DeRegister();

        public abstract void Fire();



        protected void TryAddToRecorded()
        {
            // Outside a recording session there is no set, so the trigger records nothing.
            if (PelvebexRecordedActionSet.currentlyRecorded.Key != null)
            {
                PelvebexRecordedActionSet.currentlyRecorded.Key.AddEvent(GUID);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Add throws if another enabled action shares this GUID.
            activeActions.Add(GUID, this);
            Register();
            
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (ApplicationQuitting)
            {
                return;
            }

            activeActions.Remove(GUID);
            DeRegister();
        }

        public static Dictionary<string, PelvebexRegisteredAction> activeActions = new Dictionary<string, PelvebexRegisteredAction>();
    }
}
