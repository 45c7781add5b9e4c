/*
 * Drives a door's Animator through open, closed and locked states using the Open and Locked bool
 * parameters, and tracks CurrentState, TargetState and InTransition alongside it. Open, Close and
 * Lock set TargetState, raise OnStartTransition and flip the animator bools. Animation events then
 * call the Door...Event methods, which update CurrentState. Once CurrentState matches TargetState,
 * those methods clear InTransition and raise OnEndTransition. SetOpen, SetClosed and SetLocked
 * skip the animation by jumping straight to the end of the matching animator state, and Initialize
 * runs from OnEnable to apply the speed override.
 */
using System;
using UnityEngine;

namespace TalvaTix
{
    /// <summary>
    /// Made to control the animation of a door
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class DoorAnimationControl : ExtendedBehavior, IValidatable
    {
        #region Properties

        /// <summary>
        /// Raised by the event handlers below and by Lock and Unlock. OnDoorLocking fires directly
        /// from Lock before any animation event, and OnDoorUnlocked fires only when Unlock actually
        /// clears the Locked parameter.
        /// </summary>
        public Action OnDoorOpening, OnDoorOpen, OnDoorClosed, OnDoorClosing, OnDoorLocking, OnDoorLockedDone, OnDoorUnlocked;

        /// <summary>
        /// The door animator
        /// </summary>
        public Animator DoorAnimator;

        /// <summary>
        /// OPEN_HASH and LOCKED_HASH serve both as bool parameter IDs for SetBool and GetBool and
        /// as state IDs for Play, while CLOSE_HASH is only used as a state ID in SetClosed.
        /// </summary>
        private readonly int OPEN_HASH = Animator.StringToHash( "Open" );
        private readonly int LOCKED_HASH = Animator.StringToHash( "Locked" );
        private readonly int CLOSE_HASH = Animator.StringToHash( "Close" );

        private DoorState _state;
        /// <summary>
        /// Will be true sepecifying that the door is in an animation going between animation states.
        /// </summary>
        public bool InTransition { get; protected set; }
        /// <summary>
        /// Written only by the animation event handlers and the Set methods, so it lags behind the
        /// animator until the matching event fires. Its default is Opening, the enum's zero value,
        /// and Open ignores calls while it holds that value, so a door needs a Set call or an
        /// animation event before Open has any effect.
        /// </summary>
        public DoorAnimationState CurrentState { get; private set; }
        /// <summary>
        /// Holds what the last Open, Close, Lock or Set call asked for; the event handlers compare
        /// against it to decide when a transition has finished.
        /// </summary>
        public DoorAnimationState TargetState { get; private set; }

        public Action OnStartTransition, OnEndTransition;
        /// <summary>
        /// When ticked, Initialize runs the animator at ten times normal speed.
        /// </summary>
        public bool overrideSpeedToSuperFast;

        #endregion //Properties


        #region Initialization

        protected override void OnEnable()
        {
            base.Initialize();
            Initialize();
        }


        public override void Initialize()
        {
            // OnEnable calls this on every enable, so the check keeps the error log and speed
            // change from repeating.
            if ( Initialized ) return;

            // Only logs and carries on; the Open, Close, Lock and Set methods each return early on
            // a null animator.
            if ( DoorAnimator == null )
            {
                Debug.LogError( LogText.SystemError( GetType() +
                                                 " : DoorAnimator has not been assigned, door will not work properly" ),
                                this );
            }

            if ( overrideSpeedToSuperFast )
            {
                DoorAnimator.speed = 10f;
            }
            Initialized = true;
        }

        #endregion //Initialization

        #region Access Points

        public DoorState State
        {
            get { return _state; }
            private set { _state = value; }
        }

        /// <summary>
        /// Ignored while already Open or Opening. Otherwise it sends a noise to the alien, records
        /// Open as the target, marks InTransition and raises OnStartTransition before setting the
        /// Open bool. DoorOpenEvent later ends the transition.
        /// </summary>
        public void Open()
        {
            if ( DoorAnimator == null ) return;

            if ( CurrentState == DoorAnimationState.Open || CurrentState == DoorAnimationState.Opening ) return;

            // The noise is only sent when Alien.current is set.
            if ( Alien.current != null )
            {
                Alien.current.ReceiveRandomNoise( transform.position );
            }

            TargetState = DoorAnimationState.Open;
            InTransition = true;
            if(OnStartTransition != null)
            {
                OnStartTransition();
            }
            DoorAnimator.SetBool( OPEN_HASH, true );
            
        }



        /// <summary>
        /// Mirrors Open but clears the Open bool instead; DoorClosedEvent ends this transition.
        /// </summary>
        public void Close()
        {
            if ( DoorAnimator == null ) return;

            if ( CurrentState == DoorAnimationState.Closed || CurrentState == DoorAnimationState.Closing ) return;

            if ( Alien.current != null )
            {
                Alien.current.ReceiveRandomNoise( transform.position );
            }

            TargetState = DoorAnimationState.Closed;
            InTransition = true;
            if(OnStartTransition != null)
            {
                OnStartTransition();
            }
            DoorAnimator.SetBool( OPEN_HASH, false );
        }

        /// <summary>
        /// Unlike Open and Close this sends no noise. It clears Open and then sets Locked, and it
        /// raises OnDoorLocking at once, while OnDoorLockedDone waits for DoorLockedEvent.
        /// </summary>
        public void Lock()
        {
            if ( DoorAnimator == null ) return;

            if ( CurrentState == DoorAnimationState.Locked || CurrentState == DoorAnimationState.Locking ) return;

            TargetState = DoorAnimationState.Locked;
            InTransition = true;
            if(OnStartTransition != null)
            {
                OnStartTransition();
            }
            DoorAnimator.SetBool( OPEN_HASH, false );
            DoorAnimator.SetBool( LOCKED_HASH, true );

            if ( OnDoorLocking != null ) OnDoorLocking();
        }

        /// <summary>
        /// Reads the Locked bool straight from the animator rather than CurrentState, so it
        /// responds after SetLocked as well as after Lock. It changes neither CurrentState nor
        /// TargetState and raises no transition events.
        /// </summary>
        public void Unlock()
        {
            bool isLocked = DoorAnimator.GetBool( LOCKED_HASH );
            if ( isLocked )
            {
                DoorAnimator.SetBool( LOCKED_HASH, false );
                if ( OnDoorUnlocked != null ) OnDoorUnlocked();
            }
            else
            {
                Debug.Log( LogText.System("Already unlocked" ) );
            }
        }


        /// <summary>
        /// Jumps with no transition: normalized time 1 on layer 0 puts the animator at the end of
        /// the Close state. CurrentState is set directly, InTransition is left as it was, and none
        /// of this class's events are raised here.
        /// </summary>
        public void SetClosed()
        {
            if ( DoorAnimator == null ) return;
            TargetState = DoorAnimationState.Closed;
            CurrentState = DoorAnimationState.Closed;

            DoorAnimator.SetBool( OPEN_HASH, false );
            DoorAnimator.SetBool( LOCKED_HASH, false );
            DoorAnimator.Play( CLOSE_HASH, 0, 1f );
        }

        /// <summary>
        /// Same jump as SetClosed but to the end of the Open state, with Locked cleared and Open
        /// set to match.
        /// </summary>
        public void SetOpen()
        {
            if ( DoorAnimator == null ) return;
            TargetState = DoorAnimationState.Open;
            CurrentState = DoorAnimationState.Open;

            DoorAnimator.SetBool( LOCKED_HASH, false );
            DoorAnimator.SetBool( OPEN_HASH, true );
            DoorAnimator.Play( OPEN_HASH, 0, 1f );
        }

        /// <summary>
        /// Same jump to the end of the Locked state, with the Locked bool set and Open cleared.
        /// </summary>
        public void SetLocked()
        {
            if ( DoorAnimator == null ) return;

            TargetState = DoorAnimationState.Locked;
            CurrentState = DoorAnimationState.Locked;

            DoorAnimator.SetBool( LOCKED_HASH, true );
            DoorAnimator.SetBool( OPEN_HASH, false );
            DoorAnimator.Play( LOCKED_HASH, 0, 1f );
        }

        #endregion //Access Points


        #region Event Handling

        /// <summary>
        /// Only updates CurrentState and raises OnDoorClosing; InTransition stays as Close or Lock
        /// set it.
        /// </summary>
        public void DoorClosingEvent()
        {
            CurrentState = DoorAnimationState.Closing;
            if(OnDoorClosing != null)
            {
                OnDoorClosing();
            }
        }

        /// <summary>
        /// Called from anim
        /// </summary>
        public void DoorClosedEvent()
        {
            // Every Closed event updates CurrentState, but the transition ends only if Closed was
            // the target. If the door passes through Closed on its way to Locked, InTransition
            // stays true until DoorLockedEvent.
            CurrentState = DoorAnimationState.Closed;

            if ( InTransition && TargetState == CurrentState )
            {
                InTransition = false;
                if ( OnEndTransition != null ) OnEndTransition();
            }

            if(OnDoorClosed != null)
            {
                OnDoorClosed();
            }
        }

        /// <summary>
        /// Called from anim
        /// </summary>
        public void DoorOpeningEvent()
        {
            // Unlike the other handlers, this one sets InTransition but leaves CurrentState
            // unchanged.
            InTransition = true;
            if(OnDoorOpening != null)
            {
                OnDoorOpening();
            }
        }

        /// <summary>
        /// Called from anim
        /// </summary>
        public void DoorOpenEvent()
        {

            // Same completion check as DoorClosedEvent, this time against Open.
            CurrentState = DoorAnimationState.Open;

            if ( InTransition && TargetState == CurrentState )
            {
                InTransition = false;
                if ( OnEndTransition != null ) OnEndTransition();
            }

            if(OnDoorOpen != null)
            {
                OnDoorOpen();
            }
        }

        public void DoorLockedEvent()
        {
            CurrentState = DoorAnimationState.Locked;

            if ( InTransition && TargetState == CurrentState )
            {
                InTransition = false;
                if ( OnEndTransition != null ) OnEndTransition();
            }

            if(OnDoorLockedDone != null)
            {
                OnDoorLockedDone();
            }
        }

        #endregion //Event Handling

        #region Validation

        /// <summary>
        /// Flags the door, and separately its parent, when local scale is not one. Each issue
        /// carries a fix action that resets that scale. Vector3's != compares approximately, so
        /// tiny float drift does not count.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
            if ( transform.localScale != Vector3.one )
            {
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution( "Door scale has been mutilated, please use bigger or wider door insted of sacling", this, "fix scale", () =>
                {
                    transform.localScale = Vector3.one;
                } );
            }
            if ( transform.parent != null && transform.parent.localScale != Vector3.one )
            {
                ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution( "the scale of parent for door has been mutilated, please use bigger or wider door insted of scaling", this, "fix scale", () =>
                {
                    transform.parent.localScale = Vector3.one;
                } );
            }
        }

        #endregion //Validation

        /// <summary>
        /// Opening is the zero value, so it is also what CurrentState and TargetState hold before
        /// anything assigns them.
        /// </summary>
        public enum DoorAnimationState
        {
            Opening,
            Open,
            Closing,
            Closed,
            Locking,
            Locked
        }
    }
}
