// A GameObject that tells its GameObjectListeners when it is activated or deactivated.
using System;

namespace TalvaTix
{
    /// <summary>
    /// Observers hear Activated when the object is enabled and Deactivated when it is disabled,
    /// each time after the base class has run its own handling.
    /// </summary>
    public class ListenableGameObject : ExtendedBehavior, ISubject<GameObjectEventArgs>
    {
        private EventHandler<GameObjectEventArgs> handler;

        protected override void OnEnable()
        {
            base.OnEnable();
            // With no observers attached the handler is null and nothing is sent.
            if (handler != null)
                handler(this, GameObjectEventArgs.Activated());
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (handler != null)
                handler(this, GameObjectEventArgs.Deactivated());
        }

        /// <summary>
        /// Removing before adding keeps one subscription per observer, so attaching twice doesn't
        /// double events; the observer then gets an Attach event at once, ahead of any Activated.
        /// </summary>
        public void Attach(IObserver<GameObjectEventArgs> observer)
        {
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, GameObjectEventArgs.Attach());
        }

        public void Detach(IObserver<GameObjectEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }
    }
}
