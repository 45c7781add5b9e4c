/*
 * Fires a Triggerable when the NPC under TargetActor raises the required NPC event. The NPC is
 * looked up and attached on enable, stored in TargetNPC, and detached from on disable. Validation
 * flags a missing actor or one whose IsNPC is false.
 */
using System;

namespace TalvaTix
{
    public class NPCEventsListener : ExtendedBehavior, IObserver<NPCEventArgs>, IValidatable
    {
        public NPCEventArgs.EventType RequireEvent;
        public ActorController TargetActor;
          public NPC TargetNPC { get; private set; }
        
        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();

            
           
            if (TargetActor != null)
            {
                // Passing true includes inactive children. The first NPC found is the one
                // observed.
                TargetNPC = TargetActor.GetComponentInChildren<NPC>(true);
                if (TargetNPC != null) 
                {
                    TargetNPC.Attach(this);
                }
            }
        }


        protected override void OnDisable()
        {
            base.OnDisable();
            if (TargetNPC != null && TargetNPC != null)
            {
                TargetNPC.Detach(this);
            }
        }


        public void HandleEvent(object sender, NPCEventArgs args)
        {
            // Only the event kind is compared. No session or nightfall check is made.
            if (RequireEvent == args.Event && NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }
        }

        public void AssertVariableDataIsValid()
        {
            if (TargetActor == null) { ValidatorIssue.CreateAndRegisterValidatorIssue("missing reference to TargetActor", this); }
            if (TargetActor != null && TargetActor.IsNPC == false) { ValidatorIssue.CreateAndRegisterValidatorIssue(TargetActor.name + " is not NPC or has incorrect Character assigned. " , this); }
        }
    }
}
