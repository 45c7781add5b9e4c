/*
 * Drives a map marker's Animator from a door's state by observing the BaseDoor named in
 * TargetDoor. The component subscribes to the door while enabled and unsubscribes when disabled.
 * HandleEvent turns each door event into the Open and Locked animator bools. Attach, initialize
 * and instant state events snap the visual to the new state, while other state changes only set
 * the bools so the animator's own transitions play.
 */
namespace TalvaTix
{
    using UnityEngine;

    public class DoorMapVisual : ExtendedBehavior, IObserver<DoorEventArgs>
    {
        public Animator VisualAnimator;
        public BaseDoor TargetDoor;

        /// <summary>
        /// Parameter hashes are computed once per instance so SetBool and Play don't hash the
        /// string on each call; OPEN_HASH is also used as a state name hash in Play.
        /// </summary>
        private readonly int  OPEN_HASH           = Animator.StringToHash( "Open" );
        private readonly int  LOCKED_HASH           = Animator.StringToHash( "Locked" );
        private readonly int  CLOSE_HASH           = Animator.StringToHash( "Close" );

        protected override void OnEnable( )
        {
            base.OnEnable( );
            if ( TargetDoor != null )
            {
                TargetDoor.Attach( this );
            }
        }

        protected override void OnDisable( )
        {
            base.OnDisable( );
            if ( TargetDoor != null )
            {
                TargetDoor.Detach( this );
            }
        }

        private void SetOpen( )
        {
            VisualAnimator.SetBool( OPEN_HASH, true );
        }

        private void SetClosed( )
        {
            VisualAnimator.SetBool( OPEN_HASH, false );
        }

        /// <summary>
        /// Locked forces Open to false, so a locked door always shows closed; SetUnlocked is the
        /// only method here that clears Locked.
        /// </summary>
        private void SetLocked( )
        {
            VisualAnimator.SetBool( OPEN_HASH, false );
            VisualAnimator.SetBool( LOCKED_HASH, true );
        }

        private void SetUnlocked( )
        {
            VisualAnimator.SetBool( LOCKED_HASH, false );
        }

        /// <summary>
        /// Closed and Open first clear Locked so a door leaving the locked state doesn't keep the
        /// locked visual; any other DoorState value leaves the bools untouched.
        /// </summary>
        private void SetState( DoorState state )
        {
            switch (state)
            {
                case DoorState.Closed:
                    SetUnlocked();
                    SetClosed();
                    break;

                case DoorState.Open:
                    SetUnlocked();
                    SetOpen();
                    break;

                case DoorState.Locked:
                    SetLocked();
                    break;
            }
        }


        public void HandleEvent( object sender, DoorEventArgs args )
        {
            if ( VisualAnimator != null )
            {

                if ( args.Event == DoorEventArgs.EventType.OnAttached ||
                     args.Event == DoorEventArgs.EventType.Initialized ||
                     (args.Event == DoorEventArgs.EventType.StateChanged && args.Instant) )
                {
                    SetState( args.DoorState );
                    if (args.DoorState == DoorState.Open)
                    {
                        // Jumps layer 0 straight to the end of the state named Open (normalized
                        // time 1) so an already open door doesn't animate opening; this needs the
                        // controller to have a state with that name.
                        VisualAnimator.Play( OPEN_HASH, 0, 1f );
                    }

                }
                else if ( args.Event == DoorEventArgs.EventType.StateChanged )
                {
                    
                    if ( args.DoorState == DoorState.Open )
                    {
                        SetUnlocked();
                        SetOpen();
                    }
                    else if (args.DoorState == DoorState.Closed)
                    {
                        SetUnlocked();
                        SetClosed();
                    }
                    else if ( args.DoorState == DoorState.Locked )
                    {
                        SetLocked();
                    }
                }
            }
        }
    }
}
