// A trigger point of the level logic: when triggered (and its TriggerableConditions hold) it runs the TriggerableActions on its GameObject; a one-shot one runs once until restored (saved as TriggerableData).
using UnityEngine;
using TalvaTix.SaveData;

namespace TalvaTix
{
    public class Triggerable : ExtendedBehavior
    {
        [Tooltip("Runs its actions only once (until the level is reset or a save restores it)")]
        public bool OneShot = true;

        public bool Triggered { get; private set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Only one-shot triggerables are registered, since only they keep a Triggered state
            // that matters.
            if (OneShot && !string.IsNullOrEmpty(GUID))
            {
                BehaviorRegister.RegisterTriggerable(this);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (OneShot && !ApplicationQuitting && !string.IsNullOrEmpty(GUID) && MendelTools.ContainsTool(MendelTools.GameTools.ExtendedBehaviorRegister))
            {
                BehaviorRegister.DeregisterTriggerable(this);
            }
        }

        public void Trigger(ActorController triggerer = null)
        {
            // A spent one-shot returns before any condition is checked.
            if (OneShot && Triggered)
            {
                Debug.Log(LogText.Triggerable(name + " already triggered once, ignoring"), this);
                return;
            }
            // Every enabled condition on this GameObject must hold; disabled ones are ignored and
            // the first failing one ends the call, before Triggered is set, so a failed attempt
            // does not use up a one-shot.
            TriggerableCondition[] conditions = GetComponents<TriggerableCondition>();
            for (int i = 0; i < conditions.Length; i++)
            {
                if (conditions[i].enabled && !conditions[i].CanTrigger)
                {
                    Debug.Log(LogText.Triggerable(name + " not triggered, " + conditions[i].GetType().Name + " does not hold"), this);
                    return;
                }
            }
            // Set before the actions run, so an action that triggers this one-shot again is
            // ignored.
            Triggered = true;
            Debug.Log(LogText.Triggerable(name + " triggered" + (triggerer != null ? " by " + triggerer.name : "")), this);

            TriggerableAction[] actions = GetComponents<TriggerableAction>();
            for (int i = 0; i < actions.Length; i++)
            {
                // Actions run in GetComponents order; disabled ones are skipped and each gets the
                // same triggerer, which may be null.
                if (actions[i].enabled)
                {
                    actions[i].TriggerAction(triggerer);
                }
            }
        }

        public void RestoreTrigger()
        {
            // Lets a one-shot fire again.
            Triggered = false;
        }

        public void ApplySavedData(TriggerableData data)
        {
            Triggered = data.Triggered;
        }
    }
}
