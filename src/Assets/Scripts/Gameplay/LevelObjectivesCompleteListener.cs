/*
 * Fires a Triggerable once every objective in RequiredObjectives is Completed. It subscribes to
 * each non-null objective on enable and unsubscribes on disable. On every StateChanged event it
 * re-scans the whole array, so it fires again on any later StateChanged while all objectives stay
 * completed. Null entries are logged and skipped.
 */
using UnityEngine;

namespace TalvaTix
{
    public class LevelObjectivesCompleteListener : ExtendedBehavior, IObserver<LevelObjectiveEventArgs>
    {

        public LevelObjective[] RequiredObjectives;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();

            // An empty array is only logged. The loop below then does nothing.
            if (RequiredObjectives == null || RequiredObjectives.Length == 0) { UnityEngine.Debug.LogError(LogText.System("No Required objectives assigned!"), this); }
            for (int i = 0; i < RequiredObjectives.Length; i++)
            {

                if (RequiredObjectives[i] == null)
                {
                    UnityEngine.Debug.LogError(LogText.System("Found null-entry on RequiredObjectives"), this);
                    continue;
                }

                RequiredObjectives[i].Attach(this);


            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            for (int i = 0; i < RequiredObjectives.Length; i++)
            {
                if (RequiredObjectives[i] == null)
                {
                    UnityEngine.Debug.LogError(LogText.System("Found null-entry on RequiredObjectives. " + name + " " + GetType().Name), this);
                    continue;
                }

                RequiredObjectives[i].Detach(this);

            }
        }


        public void HandleEvent(object sender, LevelObjectiveEventArgs args)
        {
            // Events are ignored once ApplicationQuitting is set.
            if (ApplicationQuitting) { return; }

            if (args.Event == LevelObjectiveEventArgs.EventType.StateChanged)
            {
                // Starts true and is cleared by the first objective that is not Completed. Null
                // entries are skipped, so an empty array or one holding only nulls counts as
                // complete.
                bool requiredComplete = true;

                for (int i = 0; i < RequiredObjectives.Length; i++)
                {
                    if (RequiredObjectives[i] == null)
                    {
                        UnityEngine.Debug.LogError(LogText.System("Found null-entry on RequiredObjectives"), this);
                        continue;
                    }
                    if (RequiredObjectives[i].State != LevelObjectiveState.Completed)
                    {
                        requiredComplete = false;
                        // One incomplete objective settles the result, so the remaining entries
                        // are not checked.
                        break;
                    }

                }

                if (requiredComplete && NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }
            }
        }
    }
}
