/*
 * Tracks which ActorController objects overlap this object's trigger colliders and tells observers
 * when an actor first enters or fully leaves. Trigger enter and exit callbacks keep a per-actor
 * count of overlapping colliders in Increments, with ActorsInside mirroring its keys. They fire
 * ActorEntered or ActorExited only on the 0-to-1 and 1-to-0 edges. Observers subscribe through
 * Attach, which also sends them an immediate Attach event. SetAlive and OnDisable empty both
 * collections without sending exit events, and while not alive the trigger callbacks are ignored.
 */
using System.Collections.Generic;
using static MendelTools;
using UnityEngine;
using UnityEngine.Events;

namespace TalvaTix
{
    public class ActorDetector : ExtendedBehavior, ISubject<ActorDetectorEventArgs>, IValidatable, IAliveState
    {
        /// <summary>
        /// Number of the actor's colliders currently inside the triggers; an actor is a key only
        /// while its count is above zero.
        /// </summary>
        public Dictionary<ActorController, int> Increments = new Dictionary<ActorController, int>();

        private readonly List<ActorController> _actorsInside = new List<ActorController>();
        private Rigidbody                      _rigidbody;

        private          Collider[] _colliders;
        private          bool       _alive = true;
        /// <summary>
        /// Same list as the private field, holding actors in the order they entered alongside the
        /// Increments keys.
        /// </summary>
        public           List<ActorController> ActorsInside =>_actorsInside;

        /// <summary>
        /// Looked up lazily and cached; if no Rigidbody exists the lookup repeats on each access.
        /// </summary>
        public Rigidbody RB
        {
            get
            {
                if (_rigidbody == null)
                {
                    _rigidbody = GetComponent<Rigidbody>();
                }

                return _rigidbody;
            }
        }

        /// <summary>
        /// Collected once on first access and then reused, so colliders added under this object
        /// later are not included.
        /// </summary>
        public Collider[] Colliders
        {
            get
            {
                if (_colliders == null)
                {
                    _colliders = GetComponentsInChildren<Collider>();
                }

                return _colliders;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Initialize();
        }

        protected override void OnDisable()
        {
            Increments.Clear();
            ActorsInside.Clear();

            base.OnDisable();
        }

        public virtual void ActorEntered(ActorController actor)
        {
            if (handler != null)
            {
                var args = ActorDetectorEventArgs.ActorEntered(actor);
                handler(this, args);
            }
        }

        public virtual void ActorExited(ActorController actor)
        {
            if (handler != null)
            {
                var args = ActorDetectorEventArgs.ActorExited(actor);
                handler(this, args);
                return;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (!IsAlive)
            {
                return;
            }

            // GetComponentInParent lets a collider on any child of the actor count toward that
            // actor.
            var actor = other.GetComponentInParent<ActorController>();
            if (actor != null)
            {
                // Example: an actor with two colliders enters; the first enter adds it with 0, the
                // increment below makes it 1 and ActorEntered fires, and the second enter only
                // raises the count to 2.
                if (!Increments.ContainsKey(actor))
                {
                    Increments.Add(actor, 0);
                    ActorsInside.Add(actor);

                    ActorEntered(actor);
                }

                if (Increments.ContainsKey(actor))
                {
                    Increments[actor]++;
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (!IsAlive)
            {
                return;
            }

            var actor = other.GetComponentInParent<ActorController>();
            if (actor != null)
            {
                if (Increments.ContainsKey(actor))
                {
                    Increments[actor]--;

                    // Exit is reported only when the last overlapping collider leaves; in the
                    // two-collider example the first exit drops the count to 1 and nothing is
                    // sent.
                    if (Increments[actor] == 0)
                    {
                        Increments.Remove(actor);
                        ActorsInside.Remove(actor);

                        ActorExited(actor);
                    }
                }
            }
        }

        /// <summary>
        /// A kinematic, gravity-free Rigidbody keeps the detector from being moved by physics;
        /// without a Rigidbody this step is skipped.
        /// </summary>
        public override void Initialize()
        {
            if (RB != null)
            {
                RB.isKinematic = true;
                RB.useGravity = false;
            }

            Initialized = true;
        }

        private void SetCollidersActive(bool value)
        {
            for (int i = 0; i < Colliders.Length; i++)
            {
                Colliders[i].gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Turning off deactivates every cached collider's GameObject and forgets all tracked
        /// actors without calling ActorExited, so observers get no exit events for actors that were
        /// inside.
        /// </summary>
        public void SetAlive(bool value)
        {
            IsAlive = value;

            SetCollidersActive(value);

            if ( !IsAlive )
            {
                ActorsInside.Clear();
                Increments.Clear();
            }
        }

        public bool IsAlive
        {
            get { return _alive; }
            private set { _alive = value; }
        }

        #region Implementing ISubject<ActorDetectorEventArgs>

        private event System.EventHandler<ActorDetectorEventArgs> handler;

        /// <summary>
        /// Removing before adding keeps one subscription per observer when Attach is called twice;
        /// the Attach event goes directly to the new observer only, not to the others.
        /// </summary>
        public void Attach(IObserver<ActorDetectorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            var args = ActorDetectorEventArgs.OnAttachEvent();
            observer.HandleEvent(this, args);
        }

        public void Detach(IObserver<ActorDetectorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        #endregion

        public void AssertVariableDataIsValid()
        {
            // Reports a missing Rigidbody and, separately, the lack of any trigger collider on
            // this object or its children.
            if (RB == null)
            {
                var rb = GetComponent<Rigidbody>();
                
                if (rb == null)
                {
                    ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + " Missing rigidbody", this);
                }
            }
            
            var colliders = GetComponentsInChildren<Collider>();
            bool foundTrigger = false;
            
            for(int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].isTrigger)
                {
                    foundTrigger = true;
                    break;
                }
            }

            if (!foundTrigger)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue(GetType().Name + " Missing trigger collider", this);
            }
        }
    }

    public class ActorDetectorEventArgs : System.EventArgs
    {
        public enum EventType
        {
            Attach,
            ActorEntered,
            ActorExited
        }

        public EventType Event { get; private set; }
        public ActorController Actor { get; private set; }

        /// <summary>
        /// The Attach event carries no actor; Actor stays null.
        /// </summary>
        public static ActorDetectorEventArgs OnAttachEvent()
        {
            var args = new ActorDetectorEventArgs();
            args.Event = EventType.Attach;
            return args;
        }

        public static ActorDetectorEventArgs ActorEntered(ActorController actor)
        {
            var args = new ActorDetectorEventArgs();
            args.Event = EventType.ActorEntered;
            args.Actor = actor;

            return args;
        }

        public static ActorDetectorEventArgs ActorExited(ActorController actor)
        {
            var args = new ActorDetectorEventArgs();
            args.Event = EventType.ActorExited;
            args.Actor = actor;
            return args;
        }
    }
}
