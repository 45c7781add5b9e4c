/*
 * Map overlay that initializes its child menus and subscribes them to power, play-session and
 * actor events. It shows itself only when the game view changes to the map view, refreshing the
 * eclipse time before showing.
 */
using System;
using UnityEngine;

namespace TalvaTix.UI
{
	public class MapMenuView : MenuView, IObserver<GameViewControllerEventArgs>
	{
		public PowerMenuView PowerMenu;
		public EclipseMenuView EclipseMenu;
		public PDTMenuView PDTMenu;
		public DevicesMenuView DevicesMenu;
		public AmandaViewMenuButton AmandaMenuButton;

		public override void Initialize ()
		{
			InitializeIfNotInitialized (PowerMenu);
			InitializeIfNotInitialized (PDTMenu);
			InitializeIfNotInitialized (DevicesMenu);
			InitializeIfNotInitialized (EclipseMenu);
			InitializeIfNotInitialized (AmandaMenuButton);

			// The casts pick which observer interface gets registered, since these menus observe
			// several event types.
			PowerSystem.Attach((IObserver<PoweredMachineEventArgs>)PowerMenu);
			PlaySession.Attach(PowerMenu);

			ActorTracker.Attach ((IObserver<CollectionEventArgs<ActorController>>)PDTMenu);
			ActorTracker.Attach ((IObserver<ActorEventArgs>)PDTMenu);

			PowerSystem.Attach((IObserver<CollectionEventArgs<PoweredMachine>>)DevicesMenu);
			PowerSystem.Attach((IObserver<PoweredMachineEventArgs>)DevicesMenu);

			EclipseMenu.SetTarget (NightFallSystem);
            Initialized = true;
		}

		public void HandleEvent(object sender, GameViewControllerEventArgs args)
		{
			// Events that arrive while the application quits are ignored.
			if (ExtendedBehavior.ApplicationQuitting)
				return;
			

			if (args.GameViewType == GameViewTypes.MapView) 
			{
				EclipseMenu.UpdateTime ();
				Show ();
			} 
			else 
			{
				Hide ();
			}
		}

        public void OnReset()
        {
            // Inactive children are included, so hidden sub-menus are shown again on reset. This
            // view itself is skipped.
            MenuView[] menuViews = this.GetComponentsInChildren<MenuView>(true);
            for (int i = 0; i < menuViews.Length; i++)
            {
                if (menuViews[i] != this)
                    menuViews[i].Show();
            }
        }
	}
}
