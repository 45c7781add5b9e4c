/*
 * Feeds the distance between the alien and its current target into a named parameter on each audio
 * state while a chase is running. While enabled, it listens to the actor tracker for the alien
 * actor being added. It also polls the tracker each frame until an alien is found, but only once a
 * Target is set. After attaching to the alien, it receives that alien's events, which set Target
 * and switch ChaseActive. Update does nothing unless the play session is in progress.
 */
using UnityEngine;

namespace TalvaTix.Audio
{
    public class AlienChaseDistanceTracker : ExtendedBehavior, IObserver<AlienEventArgs>
        , IObserver<CollectionEventArgs<ActorController>>
    {
        public Alien AttachedAlien { get; private set; }
        public bool ChaseActive { get; private set; }
        public ActorController Target { get; set; }
        public float Distance { get; private set; }

        public BaseAudioState[] States;

        /// <summary>
        /// Name of the parameter each state receives. The distance is stored on the state as well
        /// as sent, so a state re-applies it on Enter.
        /// </summary>
        public string ParameterID = string.Empty;

        private bool _chasing;

        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.ActorTracker.Attach( this );
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.ActorTracker.Detach( this );
        }

        private void Update()
        {
            if ( MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress ) return;
            if ( Target == null ) return;

            if ( AttachedAlien != null )
            {
                if ( ChaseActive )
                {
                    UpdateValues();
                }
            }
            else // Alien has not spawned into the game
            {
                UpdateReferenceForAlien();
            }
        }

        /// <summary>
        /// Writes the same distance to every non-null state with storing on, so inactive states
        /// also keep the latest value for their next Enter. Example: alien at (0,0,0) and target at
        /// (3,4,0) gives a distance of 5.
        /// </summary>
        private void UpdateValues()
        {
            Distance = Vector3.Distance( AttachedAlien.transform.position, Target.transform.position );

            for ( int i = 0; i < States.Length; i++ )
            {
                if ( States[i] == null ) continue;
                States[i].SetEventParameter( ParameterID, Distance, true );
            }
        }

        /// <summary>
        /// Refreshes Distance but writes zero rather than the distance to every non-null state; it
        /// needs both AttachedAlien and Target to be set.
        /// </summary>
        private void ResetValues()
        {
            Distance = Vector3.Distance( AttachedAlien.transform.position, Target.transform.position );

            for ( int i = 0; i < States.Length; i++ )
            {
                if ( States[i] == null ) continue;
                States[i].SetEventParameter( ParameterID, 0, true );
            }
        }

        /// <summary>
        /// Attaches only when the tracked alien actor's AIController is an Alien; otherwise Update
        /// tries again next frame.
        /// </summary>
        private void UpdateReferenceForAlien()
        {
            if ( MendelTools.ActorTracker.Alien != null )
            {
                ActorController alienActor = MendelTools.ActorTracker.Alien;
                Alien alien = alienActor.AIController as Alien;

                if( alien != null )
                {
                    AttachedAlien = alien;
                    AttachedAlien.Attach( this );
                }
            }

        }

        /// <summary>
        /// Sees-NPC and target-change events replace Target with the seen actor. StartChase and
        /// EndChase switch ChaseActive, which Update checks before measuring.
        /// </summary>
        public void HandleEvent( object sender, AlienEventArgs args )
        {
            if( args.Event == AlienEventArgs.EventType.ChangesNPCTarget || 
                args.Event == AlienEventArgs.EventType.SeesNPC )
            {
                Target = args.SeenTarget;
            }

            if ( args.Event == AlienEventArgs.EventType.StartChase )
                ChaseActive = true;
            else if ( args.Event == AlienEventArgs.EventType.EndChase )
                ChaseActive = false;
        }

        /// <summary>
        /// Acts only while AttachedAlien is null. An added item is checked on its own, while a
        /// cleared or changed collection is scanned in full. In a scan each Xeno item is cast and
        /// attached in turn, so AttachedAlien ends up holding the cast of the last one.
        /// </summary>
        public void HandleEvent( object sender, CollectionEventArgs<ActorController> args )
        {
            // Only attach once
            if( AttachedAlien == null )
            {
                if(args.Event == CollectionEventArgs<ActorController>.EventType.ItemAdded)
                {
                    if ( args.TargetItem.Character == Characters.Xeno )
                    {
                        AttachedAlien = args.TargetItem.AIController as Alien;

                        if ( AttachedAlien != null )
                        {
                            AttachedAlien.Attach( this );
                        }
                    }
                }
                else if ( args.Event == CollectionEventArgs<ActorController>.EventType.Cleared ||
                    args.Event == CollectionEventArgs<ActorController>.EventType.CollectionChanged )
                {
                    for ( int i = 0; i < args.Items.Length; i++ )
                    {
                        if ( args.Items[i].Character == Characters.Xeno )
                        {
                            AttachedAlien = args.Items[i].AIController as Alien;

                            if ( AttachedAlien != null )
                            {
                                AttachedAlien.Attach( this );
                            }
                        }
                    }
                }
            }
        }
    }
}
