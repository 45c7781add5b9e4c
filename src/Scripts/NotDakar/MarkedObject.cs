// Marks its GameObject with MarkedObjectTags so the BehaviorRegister can find it by tag.
using System.Collections.Generic;

namespace TalvaTix
{
    public class MarkedObject : ExtendedBehavior
    {
        public List<MarkedObjectTag> Tags = new List<MarkedObjectTag>();

        protected override void OnEnable()
        {
            base.OnEnable();
            // Registration is skipped while the application quits.
            if (!ApplicationQuitting)
            {
                RegisterMarkedObject();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Deregistration happens on destroy, not on disable, so a disabled object stays
            // registered. The tool check keeps it from calling a register that is not present.
            if (!ApplicationQuitting && MendelTools.ContainsTool(MendelTools.GameTools.ExtendedBehaviorRegister))
            {
                BehaviorRegister.DeregisterMarkedObject(this);
            }
        }

        /// <summary>
        /// Registers directly, without the quitting check that OnEnable makes.
        /// </summary>
        public void RegisterMarkedObject()
        {
            BehaviorRegister.RegisterMarkedObject(this);
        }
    }
}
