/*
 * Runs an NPC's per-tick behaviour on top of AIController and gives the utility AI its NPCContext
 * through GetContext. FixedUpdate drives everything. It freezes the NPC outside an in-progress
 * session or during nightfall. Otherwise it refreshes the heart rate every 1.2 s, prunes stale
 * target locations and instructions, detects being lost or arriving at a location, and emits a
 * noise each second. Player commands toggle Running, Stopped and HideCommandFromPCActive, and
 * SetStopped saves the speeds that a later resume restores. Hinkutanko and
 * CheckBlockedByDoorAndSendEvents raycast for obstacles, and observers of the NPCEventArgs and
 * HeartRateEventArgs streams each get an Attach event when they subscribe.
 */
using System;
using System.Collections.Generic;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using static MendelTools;
using TalvaTix;
using TalvaTix.Utilities;
using UnityEngine;
using Object = System.Object;

/// <summary>
/// Event payload for heart-rate observers, built only through the two factory methods so that Event
/// and HeartRate stay consistent.
/// </summary>
public class HeartRateEventArgs : EventArgs {
    public enum EventType {
        Attach,
        HeartRateUpdate,
    }

    public EventType Event { get; private set; }

    public float HeartRate { get; private set; }

    /// <summary>
    /// HeartRate stays at its default 0 here; Attach on NPC sends this once, to the subscribing
    /// observer only.
    /// </summary>
    public static HeartRateEventArgs Attach() {
        HeartRateEventArgs args = new HeartRateEventArgs { Event = EventType.Attach };
        return args;
    }

    public static HeartRateEventArgs HeartRateUpdate( float heartRate ) {
        HeartRateEventArgs args = new HeartRateEventArgs { Event = EventType.HeartRateUpdate, HeartRate = heartRate };
        return args;
    }
}

public class NPC : AIController, IContextProvider, ISubject<NPCEventArgs>, ISubject<HeartRateEventArgs> {
    public enum NPCState {
        Waiting,
        OnTask,
        RunningAway,
        Hiding,
        TryingToHide
    }

    /// <summary>
    /// Written only by SetState, which also raises StateChanged when the value actually changes.
    /// </summary>
    private NPCState myState;
    public GameObject dangerLevelIndicator;

    public NPCState State {
        get { return myState; }
    }

    public bool IsInHidingSpot {
        get {
            // With no recorded hiding thought the NPC counts as not hiding; otherwise the thought
            // decides.
            if( NpcContext.recentHidingThought == null ) {
                return false;
            }

            return NpcContext.recentHidingThought.InTheHidingSpot;
        }
    }

    public bool IsScared { get; private set; }

    public bool Running { get; private set; }

    public bool Stopped { get; private set; }

    public bool OnLocation { get; private set; }

    /// <summary>
    /// Kept as a backing field so the setter can log every assignment, even one that leaves the
    /// value unchanged.
    /// </summary>
    private bool m_HideCommandFromPCActive;

    public bool HideCommandFromPCActive {
        get { return m_HideCommandFromPCActive; }
        private set {
            m_HideCommandFromPCActive = value;
            Debug.Log( LogText.AI( Actor.Character + " : HideCommandFromPCActive => " + HideCommandFromPCActive ) );
        }
    }

    public bool HasPath { get; private set; }

    [NonSerialized] public float panicRunSpeed = 3f;
    [NonSerialized] public float walkingToHidingSpeed = 1.8f;
    [NonSerialized] public float speedBoostArbitraryModifer = 0.86f;
    /// <summary>
    /// SetRunning applies this to both MaxSpeed and MinSpeed, multiplying on start and dividing on
    /// stop. With MaxSpeed 2 a run gives 3.8, and stopping returns it to 2.
    /// </summary>
    public float runMultiplier = 1.9f;
    /// <summary>
    /// Compared with velocityMagnitudeAverage rather than the instant speed, so a brief stall does
    /// not count as standing at a door.
    /// </summary>
    private float barkAtDoorsVelocityThresh = 0.2f;
    private float maxHeartRate = 194.0f;
    private float minHeartRate = 62.0f;
    /// <summary>
    /// Eased toward a target by UpdateHeartRate and put back to 62 by OnReset.
    /// </summary>
    public float heartRate = 62.0f;
    private TalvaTix.Utilities.TickTimer _lostTimer = new TalvaTix.Utilities.TickTimer();
    /// <summary>
    /// Accumulates FixedUpdate time; once it passes heartUpdateTime, UpdateHeartRate runs and the
    /// timer restarts at zero.
    /// </summary>
    private float heartUpdateTimer = 0.0f;
    private float heartUpdateTime = 1.2f;
    /// <summary>
    /// Raised by AddAdrenaline up to adrenalineMax and drained by 0.9 on each heart-rate update.
    /// </summary>
    private float adrenalineLevel = 0.0f;
    private float adrenalineMax = 70.0f;
    public float alienProxThreshold = 20.0f;

    private Alien _alien;

    private int alienSeen;

    /// <summary>
    /// Saved by SetStopped before it zeroes the speeds, and by OnReset, then written back when
    /// movement resumes.
    /// </summary>
    private float storedMaxSpeed;
    private float storedMinSpeed;

    /// <summary>
    /// Caches the alien controller from ActorTracker on first success; while none is registered it
    /// returns null and looks again on the next access.
    /// </summary>
    public Alien alien {
        get {
            if( _alien == null ) {
                ActorController alien = ActorTracker.Alien;
                if( alien != null ) {
                    _alien = alien.AIController as Alien;
                }
            }

            return _alien;
        }
    }

    public int AlienSeen {
        get { return alienSeen; }
        set { alienSeen = value; }
    }

    public KillZone myKillZone;
    private NPCContext _npcContext;

    /// <summary>
    /// Created on first access and kept afterwards, so GetContext returns the same instance
    /// whatever aiId is passed.
    /// </summary>
    public NPCContext NpcContext {
        get {
            if( _npcContext == null ) {
                _npcContext = new NPCContext( this );
            }

            return _npcContext;
        }
    }

    public Apex.AI.IAIContext GetContext( Guid aiId ) {
        return NpcContext;
    }

    public BPMOverriderSource BPMOverriderSource { get; set; }



    /// <summary>
    /// Starts at zero, so the first in-session FixedUpdate emits a noise at once.
    /// </summary>
    private float _secondsUntilNextNoise = 0;

    public void MakeNoise( float range ) {
        if( alien == null ) {
            return;
        }

        Vector3 position = transform.position;
        Vector3 alienPos = alien.transform.position;
        float distanceToAlien = Vector3.Distance( position, alienPos );
        // The clamped position only shortens the debug line. With range 6 and the alien 10 units
        // away, the line stops 6 units toward it.
        if( distanceToAlien > range ) {
            alienPos = position + Vector3.Normalize( alienPos - position ) * range;
        }

        Debug.DrawLine( position, alienPos );
        // The alien is notified only when it is within range, so the 10-unit case above calls
        // nothing.
        if( distanceToAlien <= range ) {
            alien.OnHearNoise( position, range, 30f );
        }
    }

    public int GetHeartRate() {
        return (int) heartRate;
    }

    /// <summary>
    /// The target is dangerLevel × 20 + 62, plus 10 while running away or trying to hide, plus the
    /// decayed adrenaline, clamped to 62–194 and approached by 18% of the gap. Example: danger 2,
    /// RunningAway and adrenaline 10 give adrenaline 9.1 and a target of 121.1, so a rate of 62
    /// moves to about 72.6. A dead actor decays toward 0 by 15% per call.
    /// </summary>
    public void UpdateHeartRate() {
        if( Actor.IsAlive ) {
            float targetHeatbeat = NpcContext.dangerLevel * 20.0f + minHeartRate;
            if( myState == NPCState.RunningAway || myState == NPCState.TryingToHide ) {
                targetHeatbeat += 10.0f;
            }

            adrenalineLevel -= (float)0.9;
            if( adrenalineLevel < 0.0f ) {
                adrenalineLevel = 0.0f;
            }

            targetHeatbeat += adrenalineLevel;
            if( targetHeatbeat > maxHeartRate ) {
                targetHeatbeat = maxHeartRate;
            }

            if( targetHeatbeat < minHeartRate ) {
                targetHeatbeat = minHeartRate;
            }

            heartRate = Mathf.Lerp( heartRate, targetHeatbeat, (float)0.18 );
        }
        else {
            heartRate = Mathf.Lerp( heartRate, 0.0f, (float)0.15 );
        }

        // Observers receive the new rate on every call, whether the actor is alive or dead.
        if( hrHandler != null ) {
            hrHandler( this, HeartRateEventArgs.HeartRateUpdate( heartRate ) );
        }
    }

    public void AddAdrenaline( float amount ) {
        adrenalineLevel += amount;
        // With the cap, adrenaline adds at most 70 beats to the heart-rate target.
        if( adrenalineLevel > adrenalineMax ) {
            adrenalineLevel = adrenalineMax;
        }
    }

    private float velocityMagnitudeAverage = 0.0f;

    /// <summary>
    /// Exponential smoothing with weight 0.4: a jump from speed 0 to 2 reads 0.8, 1.28, then 1.57
    /// on successive calls.
    /// </summary>
    private void UpdateVelocityAverage() {
        velocityMagnitudeAverage = Mathf.Lerp( velocityMagnitudeAverage, Actor.NavMeshAgent.velocity.magnitude, 0.4f );
    }

    /// <summary>
    /// Returns true when a ray toward the front-left diagonal, front-right diagonal or left side
    /// hits maski within scanDistance. Velocity smoothing runs before any early exit, so the
    /// average keeps tracking even on skipped calls.
    /// </summary>
    public bool Hinkutanko( LayerMask maski, float scanDistance ) {
        UpdateVelocityAverage();
        // Set by another NPC whose door check hit this one. Consuming it here makes only the next
        // call return false without casting.
        if( skipHinkutusCheck ) {
            skipHinkutusCheck = false;
            return false;
        }

        // Rays start 0.8 units above the pivot. In local space, forward minus right is the
        // front-left diagonal and forward minus left is the front-right one.
        Debug.DrawRay(
            (transform.position + Vector3.up * .8f), (transform.TransformDirection( Vector3.forward ) * scanDistance),
            Color.red );
        Debug.DrawRay(
            (transform.position + Vector3.up * .8f),
            (transform.TransformDirection( Vector3.forward - Vector3.right ) * scanDistance), Color.red );

        if( Physics.Raycast( (transform.position + Vector3.up * 0.8f),
            transform.TransformDirection( Vector3.forward - Vector3.right ), out RaycastHit hit, scanDistance, maski ) ) {
            return true;
        }

        Debug.DrawRay(
            (transform.position + Vector3.up * .8f),
            (transform.TransformDirection( Vector3.forward - Vector3.left ) * scanDistance), Color.red );
        if( Physics.Raycast( (transform.position + Vector3.up * .8f),
            transform.TransformDirection( Vector3.forward - Vector3.left ), out hit, scanDistance, maski ) ) {
            return true;
        }

        Debug.DrawRay( (transform.position + Vector3.up * .8f), (transform.TransformDirection( Vector3.left ) * scanDistance),
            Color.red );
        if( Physics.Raycast( (transform.position + Vector3.up * 0.8f),
            transform.TransformDirection( Vector3.left ), out hit, scanDistance, maski ) ) {
            return true;
        }


        // Reached only when none of the three rays hit. The door check runs with a fixed 5-unit
        // reach for the events it may send, and this method still returns false.
        float scanDistanceOffset = 5.0f;
        bool alteredScanDistanceResult =
            CheckBlockedByDoorAndSendEvents( scanDistanceOffset, maski );

        return false;
    }

    private bool skipHinkutusCheck;

    /// <summary>
    /// Casts from 0.8 units up along rayTarget, a direction that defaults to local forward, against
    /// maski plus layer 0. Hitting another actor returns true; hitting a door returns false but may
    /// advance the door-blocked timer.
    /// </summary>
    public bool CheckBlockedByDoorAndSendEvents( float scanDistance, int maski, Vector3? overrideRayTarget = null ) {
        Vector3 rayTarget;
        if( overrideRayTarget != null ) {
            rayTarget = overrideRayTarget.Value;
        }
        else {
            rayTarget = transform.TransformDirection( Vector3.forward );
        }

        if( Physics.Raycast( transform.position + Vector3.up * 0.8f, rayTarget, out RaycastHit hit, scanDistance,
            maski | 1 ) ) {
            ActorController ag = hit.collider.gameObject.GetComponentInParent<ActorController>();
            if( ag == null ) {
                PoweredDoor pd = hit.collider.gameObject.GetComponentInParent<PoweredDoor>();
                if( pd == null ) {
                    return false;
                }

                // we only got to here when there is a door close
                if( velocityMagnitudeAverage < barkAtDoorsVelocityThresh && Alien.current != null && Vector3.Distance( transform.position,
                        Alien.current.transform.position )>
                    7.0f ) {
                    // The door tick runs only when the smoothed speed is under 0.2, an alien
                    // exists more than 7 units away, and CanYouSee returns false for the door's
                    // position with 22.
                    if( !Alien.current.CanYouSee(hit.collider.gameObject.transform.position, 22f)) {
                        WayBlockedByDoorTick();
                    }
                }
            }
            else {
                NPC otherNpc = ag.AIController as NPC;
                if( otherNpc != null ) {
                    // The hit NPC's next Hinkutanko call is skipped, so it reports no obstacle on
                    // that call.
                    otherNpc.skipHinkutusCheck = true;
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing until Initialized. Inside this physics step, Time.deltaTime equals the fixed
    /// timestep.
    /// </summary>
    public void FixedUpdate() {
        if( Initialized == false ) {
            return;
        }

        // Outside an in-progress session or during nightfall, the NPC drops any workable. If its
        // destination is over 1 unit away it is sent to its own position to halt, and the rest of
        // the tick is skipped.
        if( PlaySession.CurrentState != PlaySessionState.InProgress || NightFallSystem.NightFallActive ) {
            if( Actor.TargetWorkable != null ) {
                Actor.StopWorking();
            }

            if( Vector3.Distance( Actor.transform.position, Actor.NavMeshAgent.destination ) > 1 ) {
                MoveTo( Actor.transform.position );
            }

            return;
        }

        heartUpdateTimer += Time.deltaTime;
        if( heartUpdateTimer > heartUpdateTime ) {
            UpdateHeartRate();
            heartUpdateTimer = 0.0f;
        }

        // A vanished objective must not leave a target location behind; SetTargetLocation(null)
        // also stops any work.
        if( Actor.CurrentObjective == null && NpcContext.TargetLocation != null ) {
            SetTargetLocation( null );
        }

        // Instructions survive only in OnTask, Waiting or Hiding; any other state, such as
        // RunningAway, discards them.
        bool npcIsOnTask = this.myState == NPCState.OnTask || myState == NPCState.Waiting;
        bool npcIsHiding = myState == NPCState.Hiding;

        bool npcInHidingButNotGreyable = npcIsHiding ;


        if( (npcIsOnTask == false) && npcInHidingButNotGreyable == false && Instructions.Count > 0 ) {
            ClearInstructions();
        }

        CheckIfLost();
        CheckIfNearTargetLocation();

        // One noise per second, with range 6 while walking or 9 while running.
        _secondsUntilNextNoise -= Time.deltaTime;
        if( _secondsUntilNextNoise <= 0 ) {
            float noiseMagnitude = 6.0f;
            if( Running ) {
                noiseMagnitude = 9.0f;
            }

            MakeNoise( noiseMagnitude );
            _secondsUntilNextNoise = 1;
        }
    }

    private bool _lostCheck;
    public bool isLost;

    /// <summary>
    /// Flags the NPC lost when it is OnTask with no instructions and no path. Once _lostTimer
    /// reports its 1 s elapsed, GotLost fires once, and _lostCheck blocks repeats until a path
    /// appears again.
    /// </summary>
    private void CheckIfLost() {
        if( myState == NPCState.OnTask
            && Instructions.Count == 0 ) {
            if( HasPath == false && _lostCheck == false) {
                isLost = true;
                if( _lostTimer.Running == false ) {
                    _lostTimer.Start( 1.0f );
                }

                if( _lostTimer.Tick( Time.deltaTime ) ) {
                    _lostCheck = true;

                    if( this.handler != null ) {
                        this.handler( this, NPCEventArgs.GotLost() );
                    }

                    _lostTimer.Reset();
                }
            }
            else {
                // Getting a path before the report makes the next pathless stretch start the 1 s
                // wait from scratch.
                if( _lostTimer.Running ) {
                    _lostTimer.Reset ();
                }
            }

            if(HasPath && _lostCheck ) {
                _lostCheck = false;
                isLost = false;
            }
        }
        else {
            // Any state other than OnTask clears both flags, so a later OnTask period starts
            // fresh.
            _lostCheck = false;
            isLost = false;
        }
    }

    private void ClearInstructions() {
        Debug.Log((Actor.name + " - CLEARING INSTRUCTIONS"));
        Instructions.Clear();
    }

    /// <summary>
    /// Treats being within 5 units of the target as arrival and raises LocationReached or
    /// MovingToLocation only on transitions. It then starts, keeps or stops work according to
    /// state, instructions and the hide command.
    /// </summary>
    private void CheckIfNearTargetLocation() {
        if( NpcContext.TargetLocation != null ) {
            MapLocation location = NpcContext.TargetLocation;
            float distance = Vector3.Distance( Actor.transform.position, location.TargetPosition );
            if( distance < 5.0f ) {
                if( OnLocation == false ) {
                    // Arrival promotes Waiting to OnTask only when the current objective carries a
                    // task.
                    OnLocation = true; if( myState == NPCState.Waiting && Actor.CurrentObjective != null && Actor.CurrentObjective.ObjectiveTask != null ) SetState( NPCState.OnTask );
                    if( this.handler != null ) {
                        this.handler( this, NPCEventArgs.LocationReached() );
                    }
                }
            }
            else {
                if( OnLocation ) {
                    OnLocation = false;
                    if( this.handler != null ) {
                        this.handler( this, NPCEventArgs.MovingToLocation() );
                    }
                }
            }
        }
        else {
            if( OnLocation ) {
                OnLocation = false;
            }
        }

        // Work starts only when the NPC is OnTask, has no instructions, has no hide command and is
        // on location. An existing workable or a missing objective leaves things unchanged.
        if( myState == NPCState.OnTask && Instructions.Count == 0 && HideCommandFromPCActive == false ) {
            if( OnLocation ) {
                // Do task
                if( Actor.TargetWorkable != null )
                    return;
                if( Actor.CurrentObjective == null )
                    return;

                BaseTask task = Actor.CurrentObjective.ObjectiveTask;
                MapLocation location = Actor.CurrentObjective.Location;
                // A finished task, or one already held by another worker, sends the NPC to its
                // placement at the location instead. That move is stamped for
                // TimeSinceLastTriedToChillAtWorkablePosition.
                if( task != null && task.Done == false && task.CurrenWorker == null ) {
                    Actor.StartWorking( task );
                }
                else {
                    NPCPlacement placement = location.GetPlacementFor( Actor.Character );
                    if( placement != null ) {
                        MoveTo( placement.Position );
                        timeStampLastTriedToMoveToChillAtWorkablePosition = Time.time;
                    }
                }
            }
        }
        else {
            // Every other combination stops current work and logs which condition caused it.
            if( Actor.TargetWorkable != null ) {
                if( myState != NPCState.OnTask ) {
                    Debug.Log( LogText.AI(
                        Actor.Character + " stopped working on task because state was changed to " + myState ) );
                }
                else if( Instructions.Count > 0 ) {
                    Debug.Log( LogText.AI( Actor.Character +
                                           " stopped working on task because instructed by player to move" ) );
                }
                else if( HideCommandFromPCActive ) {
                    Debug.Log( LogText.AI( Actor.Character +
                                           " stopped working on task because he/she's trying to hide" ) );
                }
                Actor.StopWorking();
            }
        }
    }

    [ContextMenu( "See Alien" )]
    public void NPCSeesAlien() {
        // Builds the log from the parent object's name, so the NPC needs a parent transform.
        Debug.Log( "NPC " + this.gameObject.transform.parent.gameObject.name + " sees alien!!" );
        if( this.handler != null ) {
            this.handler( this, NPCEventArgs.SeesAlien() );
        }
    }

    [ContextMenu( "Hear Alien" )]
    public void NPCHearsMovementNearby( Vector3 soundPosition ) {
        if( this.handler != null ) {
            this.handler.Invoke( this, NPCEventArgs.HearsMovement( soundPosition ) );
        }
    }

    public void StoppedHiding() {
        if( this.handler != null ) {
            this.handler.Invoke( this, NPCEventArgs.StoppedHiding() );
        }
    }

    public void StartedHiding() {
        if( this.handler != null ) {
            this.handler.Invoke( this, NPCEventArgs.StartedHiding() );
        }
    }

    [ContextMenu( "Hear Alien Airducts" )]
    public void NPCHearsMovementAirducts( Vector3 soundPosition ) {
        if( this.handler != null ) {
            this.handler.Invoke( this, NPCEventArgs.HearsMovementAirducts( soundPosition ) );
        }
    }

    [ContextMenu( "Debug door block" )]
    public void WayBlockedByDoor() {
        Debug.Log( Actor.name + " WayBlockedByDoor" );

        // Calls within 6 s of GameInstance.timeStampLastStartedOrEndedInit are dropped. Otherwise
        // the time is stamped for RecentlyBlockedByDoor and the event is raised.
        float timeSince = Time.time - GameInstance.timeStampLastStartedOrEndedInit;
        if( timeSince < 6.0f ) {
            Debug.LogWarning( "WayBlockedByDoor: would fire too early, ABORTING" );
            return;
        }

        timestampLastBlockedByDoor = Time.time;

        if( this.handler != null ) {
            this.handler( this, NPCEventArgs.WayBlockedByDoor() );
        }
    }


    /// <summary>
    /// Seconds of continuous door blocking, accumulated by WayBlockedByDoorTick.
    /// </summary>
    private float wayBlockedByDoorMainTainTimer;
    /// <summary>
    /// Starts at -100 so the first tick sees a gap over 2 s and restarts the timer.
    /// </summary>
    private float wayBLockedByDorMainTainTimerLastRefreshStamp = -100.0f;
    private float timestampLastBlockedByDoor = -100f;

    /// <summary>
    /// Adds the time since the previous tick while ticks come at most 2 s apart, and restarts from
    /// 0 after a longer gap. Once the total passes 3.5 s, every tick raises WayBlockedByDoor. With
    /// ticks every 0.5 s, the first tick resets and the eighth after it reaches 4.0 and fires.
    /// </summary>
    public void WayBlockedByDoorTick() {
        float frameTimeDelta = Time.time - wayBLockedByDorMainTainTimerLastRefreshStamp;
        bool restartTimer = frameTimeDelta > 2.0f;
        if( restartTimer ) {
            wayBlockedByDoorMainTainTimer = 0.0f;
        }
        else {
            wayBlockedByDoorMainTainTimer += frameTimeDelta;
        }

        float waitTime = 3.5f;
        if( wayBlockedByDoorMainTainTimer > waitTime ) {
            WayBlockedByDoor();
        }

        wayBLockedByDorMainTainTimerLastRefreshStamp = Time.time;
    }

    public void SetScared( bool value ) {
        // Events fire only on an actual change, with Scared or NotScared matching the new value.
        if( IsScared != value ) {
            IsScared = value;
            if( this.handler != null ) {
                if( IsScared ) {
                    this.handler( this, NPCEventArgs.Scared() );
                }
                else {
                    this.handler( this, NPCEventArgs.NotScared() );
                }
            }
        }
    }

    public void SetHasPath( bool value ) {
        if( HasPath != value ) {
            HasPath = value;
        }
    }

    [ContextMenu( "Toggle Scared" )]
    public void ToggleScared() {
        SetScared( !IsScared );
    }

    /// <summary>
    /// Stopping first ends any run, so the saved speeds are the unmultiplied ones, and resuming
    /// writes them back. Example: running at 3.8 from a base of 2, a stop restores 2, saves it and
    /// zeroes both speeds; a later SetRunning(true) restores 2 and gives 3.8 again.
    /// </summary>
    private void SetStopped( bool value ) {
        Stopped = value;
        if( Stopped ) {
            if( Running ) {
                SetRunning( false );
            }

            storedMaxSpeed = MaxSpeed;
            storedMinSpeed = MinSpeed;
            MaxSpeed = 0.0f;
            MinSpeed = 0.0f;
            if( this.handler != null ) {
                this.handler.Invoke( this, NPCEventArgs.StoppedMoving() );
            }
        }
        else {
            MaxSpeed = storedMaxSpeed;
            MinSpeed = storedMinSpeed;
            if( this.handler != null ) {
                this.handler.Invoke( this, NPCEventArgs.ResumedMoving() );
            }
        }
    }

    /// <summary>
    /// Starting a run while stopped first restores the saved speeds, so the multiplier applies to
    /// nonzero values.
    /// </summary>
    private void SetRunning( bool value ) {
        Running = value;
        if( Running ) {
            if( Stopped ) {
                SetStopped( false );
            }

            MaxSpeed *= runMultiplier;
            MinSpeed *= runMultiplier;
            if( this.handler != null ) {
                this.handler.Invoke( this, NPCEventArgs.StartedRunning() );
            }
        }
        else {
            MaxSpeed /= runMultiplier;
            MinSpeed /= runMultiplier;
            if( this.handler != null ) {
                this.handler.Invoke( this, NPCEventArgs.StoppedRunning() );
            }
        }
    }

    /// <summary>
    /// Assigns on every call but raises StateChanged only when the value differs.
    /// </summary>
    public void SetState( NPCState state ) {
        bool stateChanged = false;
        if( state != myState ) {
            stateChanged = true;
            Debug.Log( Actor.name + " SetState " + myState + " -> " + state );
        }

        myState = state;

        if( stateChanged && handler != null )
            handler.Invoke( this, NPCEventArgs.StateChanged( state ) );
    }

    /// <summary>
    /// Toggles running and reports HurryUp when the NPC is now running, or Sneak when it is not.
    /// </summary>
    public void ReceiveRunCommand() {
        if( Alien.current != null ) {
            Alien.current.RaiseAmandaInterest();
        }

        SetRunning( !Running );
        if( this.handler != null ) {
            if( Running ) {
                this.handler.Invoke( this, NPCEventArgs.ReceivedCommand( NPCCommand.HurryUp ) );
            }
            else {
                this.handler.Invoke( this, NPCEventArgs.ReceivedCommand( NPCCommand.Sneak ) );
            }
        }
    }

    /// <summary>
    /// Every path blacklists the current hiding spot. The hide command is cleared unless a hiding
    /// thought exists that did not come from a command. Any recorded thought also stamps
    /// timestampLastCausedUnHideBecauseDrawing on the actor.
    /// </summary>
    public void ReceiveReallyDontHideNowCommandIfHiding() {
        bool snowflakeDrawnExclusion = false;
        if( NpcContext.recentHidingThought != null ) {
            Actor.timestampLastCausedUnHideBecauseDrawing = Time.time;
            if( NpcContext.recentHidingThought.gotThoughBecauseAmandaCommand == false ) {
                snowflakeDrawnExclusion = true;
            }
        }

        if( snowflakeDrawnExclusion == false ) {
            HideCommandFromPCActive = false;
            NpcContext.AddCurrentHidingSpotToTempBlackList();
            return;
        }

        NpcContext.AddCurrentHidingSpotToTempBlackList();
    }

    public void ReceiveHideCommand() {
        if( Alien.current != null ) {
            Alien.current.RaiseAmandaInterest();
        }

        bool snowflakeHideCommandResponse = false;

        if( NpcContext.recentHidingThought != null ) {
            if( NpcContext.recentHidingThought.gotThoughBecauseAmandaCommand == false ) {
                snowflakeHideCommandResponse = true;
            }
        }

        // An NPC hiding on its own, with a thought not from a command, is told ComeOut and its
        // spot is blacklisted; the hide flag stays as it is.
        if( snowflakeHideCommandResponse ) {
            if( handler != null ) {
                handler.Invoke( this, NPCEventArgs.ReceivedCommand( NPCCommand.ComeOut ) );
            }
            Debug.Log( LogText.AI( Actor.Character + " : Force out of self defense hidingspot" ) );
            NpcContext.AddCurrentHidingSpotToTempBlackList();
        }
        else {
            // Otherwise the flag toggles, and the spot is blacklisted when the flag turns off.
            // Outside a spot, a coroutine sets hideCommandGreySolved once the command-driven
            // thought ends.
            if( HideCommandFromPCActive ) {
                NpcContext.AddCurrentHidingSpotToTempBlackList();
            }

            HideCommandFromPCActive = !HideCommandFromPCActive;

            if( this.IsInHidingSpot == false ) {
                StartCoroutine( SetGreySolvedWhenForgottenAmandaCommandedHiding() );
            }
        }

        // Inside a spot, hideCommandGreySolved is set once the NPC leaves it.
        if( this.IsInHidingSpot ) {
            StartCoroutine( SetGreySolvedWhenOutOfHiding() );
        }

        // The closing event follows the flag's final value, Hide or ComeOut, on top of any ComeOut
        // sent above.
        if( this.handler != null ) {
            if( HideCommandFromPCActive ) {
                this.handler.Invoke( this, NPCEventArgs.ReceivedCommand( NPCCommand.Hide ) );
            }
            else {
                this.handler.Invoke( this, NPCEventArgs.ReceivedCommand( NPCCommand.ComeOut ) );
            }
        }
    }

    /// <summary>
    /// Polls once per frame until no hiding thought remains or the current one was not
    /// command-driven.
    /// </summary>
    private System.Collections.IEnumerator SetGreySolvedWhenForgottenAmandaCommandedHiding() {
        while( true ) {
            if( (NpcContext.recentHidingThought == null ||
                 NpcContext.recentHidingThought.gotThoughBecauseAmandaCommand == false) ) {
                break;
            }

            yield return null;
        }

        Actor.hideCommandGreySolved = true;
    }

    private System.Collections.IEnumerator SetGreySolvedWhenOutOfHiding() {
        while( true ) {
            if( this.IsInHidingSpot == false ) {
                break;
            }

            yield return null;
        }

        Actor.hideCommandGreySolved = true;
    }

    /// <summary>
    /// Toggles stopped and reports Stop or Go to match.
    /// </summary>
    public void ReceiveStopGoCommand() {
        if( Alien.current != null ) {
            Alien.current.RaiseAmandaInterest();
        }

        SetStopped( !Stopped );
        if( this.handler != null ) {
            if( Stopped ) {
                this.handler.Invoke( this, NPCEventArgs.ReceivedCommand( NPCCommand.Stop ) );
            }
            else {
                this.handler.Invoke( this, NPCEventArgs.ReceivedCommand( NPCCommand.Go ) );
            }
        }
    }

    public override void SetTargetLocation( MapLocation targetLocation ) {
        // The target is replaced when there is none or it differs, and any work stops first.
        // Setting the same non-null location again keeps work going.
        if( NpcContext.TargetLocation == null || targetLocation != NpcContext.TargetLocation ) {
                if( Actor.TargetWorkable != null ) {
                    Actor.StopWorking();
                }

            NpcContext.TargetLocation = targetLocation;
        }
    }

    public override void ApplySavedData( TalvaTix.SaveData.ActorData data ) {
        base.ApplySavedData( data );
        // Saved data without detailed AI state falls back to a full reset.
        if( data.detailedAIData == null ) {
            OnReset();
        }
    }

    /// <summary>
    /// Speeds are captured before SetRunning and SetStopped run. SetStopped(false) writes the
    /// captured values back, so the NPC ends at the speeds it had on entry.
    /// </summary>
    public override void OnReset() {
        base.OnReset();
        Instructions.Clear();

        storedMaxSpeed = MaxSpeed;
        storedMinSpeed = MinSpeed;
        HideCommandFromPCActive = false;

        SetScared( false );
        SetRunning( false );
        SetStopped( false );

        NpcContext.OnReset();

        heartRate = 62;
        adrenalineLevel = 0;
    }

    public float TimeSinceLastTriedToChillAtWorkablePosition => Time.time - timeStampLastTriedToMoveToChillAtWorkablePosition;
    /// <summary>
    /// True for half a second after WayBlockedByDoor passes its startup guard.
    /// </summary>
    public bool RecentlyBlockedByDoor => Time.time - timestampLastBlockedByDoor < .5f;

    /// <summary>
    /// Removing before adding keeps one subscription per observer even when Attach is repeated.
    /// Only the attaching observer gets the Attach event.
    /// </summary>
    public void Attach( IObserver<NPCEventArgs> observer ) {
        handler -= observer.HandleEvent;
        handler += observer.HandleEvent;
        observer.HandleEvent( this, NPCEventArgs.Attach() );
    }

    public void Detach( IObserver<NPCEventArgs> observer ) {
        handler -= observer.HandleEvent;
    }

    private EventHandler<NPCEventArgs> handler;
    public EventHandler<HeartRateEventArgs> hrHandler;

    public void Attach( IObserver<HeartRateEventArgs> observer ) {
        hrHandler -= observer.HandleEvent;
        hrHandler += observer.HandleEvent;
        observer.HandleEvent( this, HeartRateEventArgs.Attach() );
    }

    public void Detach( IObserver<HeartRateEventArgs> observer ) {
        hrHandler -= observer.HandleEvent;
    }

    /// <summary>
    /// Debug summary giving state, danger to two decimals, hide flag, instruction count, target
    /// name and alien distance to one decimal, or none.
    /// </summary>
    protected override string DecisionReason( Apex.AI.IAIContext context ) {
        string xeno = alien != null ? Vector3.Distance( transform.position, alien.transform.position ).ToString( "0.0" ) + "m" : "none";
        return "state " + myState + ", danger " + NpcContext.dangerLevel.ToString( "0.00" ) + ", hide command " + HideCommandFromPCActive +
               ", route " + Instructions.Count + ", task " + (NpcContext.TargetLocation != null ? NpcContext.TargetLocation.name : "none") + ", xeno " + xeno;
    }

    public bool doDebugDangerLevel;
    private float timeStampLastTriedToMoveToChillAtWorkablePosition;
}
