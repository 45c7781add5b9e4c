/*
 * Sets up the auxiliary camera's menus on initialize: each assigned view is initialized, then the
 * power menu is registered for power and play-session events and the eclipse menu is pointed at
 * the nightfall system.
 */
using TalvaTix.UI;
using UnityEngine;

namespace TalvaTix
{
    public class AUXCamera : ExtendedBehavior
    {
        public EclipseMenuView EclipseMenu;
        public PowerMenuView PowerMenu;

        public override void Initialize()
        {
            base.Initialize();
            InitializeIfNotInitialized(PowerMenu);
            InitializeIfNotInitialized(EclipseMenu);

            // Powersystem
            if (PowerMenu != null)
            {
                // The cast fixes which observer interface of the power menu is registered with the
                // power system.
                MendelTools.PowerSystem.Attach((IObserver<PoweredMachineEventArgs>)PowerMenu);
                MendelTools.PlaySession.Attach(PowerMenu);
            }

            // Eclipse
            if (EclipseMenu != null)
            {
                EclipseMenu.SetTarget(MendelTools.NightFallSystem);
            }

            Initialized = true;
        }

    }
}
