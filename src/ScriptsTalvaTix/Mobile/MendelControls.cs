// The game's touch controls: follows the game view controller and gives each game view its control state.
using PMobile.MultiTouch;

namespace TalvaTix.Mobile
{
    public class MendelControls : TouchControls, IObserver<GameViewControllerEventArgs>
    {
        DefaultControlState _amandaViewState;
        MapViewControlState _mapViewState;

        /// <summary>
        /// One state per game view is built up front, and the same instances are reused each time a
        /// view is entered. Only the amanda-view state is given this controller.
        /// </summary>
        public override void Initialize()
        {
            _amandaViewState = new DefaultControlState(this);
            _mapViewState = new MapViewControlState();
            Initialized = true;
        }

        public void HandleEvent(object sender, GameViewControllerEventArgs args)
        {
            if (ApplicationQuitting)
                return;

            // Attaching and entering a view both pick that view's state, and other events are
            // ignored. SetState does nothing when the state is unchanged, so a repeated event does
            // not clear the touches.
            switch (args.Event)
            {
                case GameViewControllerEventArgs.EventType.OnAttached:
                case GameViewControllerEventArgs.EventType.EnteredGameView:
                    SetState(StateFor(args.GameViewType));
                    break;
            }
        }

        TouchControlState StateFor(GameViewTypes viewType)
        {
            switch (viewType)
            {
                case GameViewTypes.AmandaView:
                    return _amandaViewState;
                case GameViewTypes.MapView:
                    return _mapViewState;
                // Any other view gives null, which SetState treats as no state, so touches stop
                // being passed on.
                default:
                    return null;
            }
        }
    }
}
