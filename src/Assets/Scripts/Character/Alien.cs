/*
 * Runs an alien AI controller: Apex AI gets its context from GetContext, and FixedUpdate keeps the
 * timers, duct tracking and chase state current each physics step. OnHearNoise and OnSeeNPC store
 * the latest noise and NPC observation, and FixedUpdate turns these into chase-state changes and
 * move orders. SetChaseState is the usual route for a state change, and it raises start and end
 * events to observers registered through Attach. The Receive command methods set hibernation
 * fields, and FixedUpdate returns early when the session is not in progress, during nightfall or
 * while hibernating, so its later steps are skipped. ResetAlien clears this state, and loading a
 * save replays the chase state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using TalvaTix;
using TalvaTix.SaveData;
using Apex.AI;
using Apex.AI.Components;

/// <summary>
/// Holds one alien's state and is itself the subject of AlienEventArgs events, while it listens to
/// player events to raise its interest in Amanda.
/// </summary>
public class Alien : AIController, IContextProvider, ISubject<AlienEventArgs>, IObserver<PlayerEventArgs>
{
    public enum ChaseState
    {
        NotChasing,
        InvestigatingSound,
        ChasingVisual,
        HasKilledAndIsChilling,
        PursuingPlayer
    };
    public float roamingSpeed = 0.8f;
    public float travelingSpeed = 2.0f;
    public float investigationSpeed = 1.0f;
    public float attackSpeed = 3.0f;
    public float goHibernateSpeed = 2.0f;
    /// <summary>
    /// These fields belong to ScriptedAmandaAttackTick: the first call draws scriptedAATime, and -1
    /// there means no scripted attack is pending.
    /// </summary>
    private bool firstAmandaTick = true;
    private float lastAmandaTick = -1;
    private float scriptedAATime = -1;
    private ChaseState myChaseState = ChaseState.NotChasing; // initial state
    /// <summary>
    /// ResetAmandaCooldown draws a cooldown between 30 and 60 seconds, and RaiseAmandaInterest has
    /// no effect until it counts down below 0.1.
    /// </summary>
    private float amandaAttackMaxCooldown = 60;
    private float amandaAttackMinCooldown = 30;
    private Vector3 _hibernateLocation = Vector3.zero;
    public Vector3 hibernateLocation { 
        get 
        {
            return _hibernateLocation;
        } 
        set 
        {
            _hibernateLocation = value; 
            // The setter logs every assignment, including those made by the Receive command
            // methods.
            Debug.Log($"{GetType().Name} {gameObject.name} {$"set hibernation location: {value}"} t: {Time.time}");
        }
    }
    public Vector3 amandaLocation = Vector3.zero;
    /// <summary>
    /// Awake sets this, so when several aliens exist, the one whose Awake runs last is the one
    /// stored here.
    /// </summary>
    public static Alien current;
    public float roamingDuration = 20f;
    public float travelingDuration = 30f;
    public int travelDestinationCandidateCount = 2;
    public bool InvisibleInDucts = true;
    /// <summary>
    /// Phase of the after-kill sequence in FixedUpdate: 0 heads to the nearest duct entrance, 1
    /// waits 8 seconds, and 2 heads to the farthest entrance and waits out the rest of
    /// killCoolDown.
    /// </summary>
    private int hasKilledState = 0;
    [System.NonSerialized] public float killTimer = 0;
    private float killCoolDown = 45f;
    private float sightRange = 22f;
    public const int ductAreaMask = 1 << 5; // "Ducts"
    public const int ductEntranceAreaMask = 1 << 9; // "DuctEntrance"
    public const int nonPassableAreaMask = 1 << 16; // "NonPassable"
    public float amandaAttackCooldownTimer;
    private AlienContext _context;
    private NavMeshSampler _navMeshSampler;
    private bool _isInDucts = false;
    /// <summary>
    /// Counts seconds since _isInDucts last changed, and is compared with roamingDuration or
    /// travelingDuration to decide when duct entrances open.
    /// </summary>
    private float _secondsInCurrentArea = 0f;
    private Vector3 _travelDestination;
    private Vector3 _noiseObservationPosition;
    private float _noiseObservationRange;
    private float _noiseObservationDuration;
    private float _noiseObservationTime;
    public ActorController _npcObservationTarget;
    private Vector3 _npcObservationPosition;
    private bool _isNpcVisible;
    public bool hibernationWaitingToCancel = false;
    private ChaseState previousState = ChaseState.NotChasing;
    public bool hasAmandaLocation = false;
    public bool movingTo = false;
    private System.EventHandler<AlienEventArgs> handler;
    public bool HasKilled = false;
    public float amandaInterest = 0f;
    public float slackTime = 0;
    public Vector3 DuctTarget { get; set; } // DEBUG ONLY FOR GIZMOS

    private float chaseTimer = 0;
    private int chaseTimerState = 0;
    /// <summary>
    /// slackTime counts how long the alien has stayed within slackRadius of slackPosition, and the
    /// anchor moves whenever the alien leaves that radius.
    /// </summary>
    public float slackRadius = 0.7f;
    private Vector3 slackPosition = Vector3.zero;
    private float chaseTime = 50.0f;
    public float timestampLastTriedToPursueAmanda = 0f;
    private float randomNoiseCooldownTimer;
    public float randomNoiseCooldown = 15f;
    public bool hibernating = false; // this is different than waiting
    private Vector3 waitLocation = Vector3.zero;
    public XenoRepellent myRepellent;
    private float waitTimer;

    private void Awake()
    {
        current = this;
    }
    /// <summary>
    /// Freezes the Alien in place for the given number of seconds.
    /// 
    /// Action: Sets the hibernating state to true, moves the agent to its current position
    /// and sets the navigation speed to 0.
    /// </summary>
    /// <param name="seconds"></param>
    public void WaitFor(float seconds)
    {
        hibernating = true;
        // Set the navmesh agent position to its current transform position
        MoveTo(this.transform.position);
        // Speed stays at 0 after the wait. This method does not restore it.
        Actor.SetNavigationSpeed(0f);
        // FixedUpdate counts this down and clears hibernating at zero, but only while the play
        // session is in progress and nightfall is not active.
        waitTimer = seconds;
    }

    /// <summary>
    /// Sets the Alien's chase state and notifies observers about the transition.
    /// </summary>
    /// <param name="state"></param>
    private void ChaseStateChanged(ChaseState state, string reason)
    {
        // previousState must be written before myChaseState so that the event checks below can see
        // both ends of the transition.
        previousState = myChaseState;
        myChaseState = state;
        Debug.Log(LogText.AI($"Alien chase state change from: {previousState} to {myChaseState} because {reason}"), this);
        // ChasingVisual and PursuingPlayer each raise a start event on entry and a matching end
        // event when the state leaves them. Moving from one to the other raises both.
        if (myChaseState == ChaseState.ChasingVisual)
        {
            if (handler != null)
            {
                handler(this, AlienEventArgs.StartChase(_npcObservationTarget));    
            }
        } else {
            if (previousState == ChaseState.ChasingVisual)
            {
                if (handler != null)
                {
                    handler(this, AlienEventArgs.EndChase());    
                }
            }
        }
        
        if (myChaseState == ChaseState.PursuingPlayer)
        {
            if (handler != null)
            {
                handler(this, AlienEventArgs.PursuingPlayer());    
            }
        } else {
            if (previousState == ChaseState.PursuingPlayer)
            {
                if (handler != null)
                {
                    handler(this, AlienEventArgs.StopPursuingPlayer());    
                }
            }
        }
        
        // InvestigatingSound raises HearSound on entry only and has no exit event.
        if (myChaseState == ChaseState.InvestigatingSound && handler != null)
        {
            handler(this, AlienEventArgs.HearSound());
        }
    }
    public bool SetChaseState(ChaseState state, string reason = "no reason")
    {
        // This returns true only when the state differs, so repeated calls with the same state
        // raise no events. The per-step calls in FixedUpdate depend on this.
        bool didChange = false;
        if (state != myChaseState) {
            ChaseStateChanged(state, reason);
            didChange = true;
        }
        return didChange;
    }
    /// <summary>
    /// Returns the current chase state.
    /// </summary>
    /// <returns></returns>
    public ChaseState GetChaseState()
    {
        return myChaseState;
    }
    /// <summary>
    /// Increases interest in Amanda by 0.7 while the attack cooldown has run out.
    /// </summary>
    public void RaiseAmandaInterest()
    {
        if (amandaAttackCooldownTimer < 0.1f)
        {
            amandaInterest += 0.7f;
        }
    }
    /// <summary>
    /// Sets the attack cooldown timer to a random value between the minimum and maximum cooldown,
    /// so that attacks on Amanda don't follow each other in rapid succession.
    /// </summary>
    public void ResetAmandaCooldown()
    {
        amandaAttackCooldownTimer = Random.Range(amandaAttackMinCooldown, amandaAttackMaxCooldown);
    }

    /// <summary>
    /// Checks for an unobstructed navmesh line from the Alien to a position within range.
    /// </summary>
    /// <param name="position"> Position to look at.</param>
    /// <param name="scanRange"> Maximum distance at which the position can be seen.</param>
    /// <returns></returns>
    public bool CanYouSee(Vector3 position, float scanRange = 22f)
    {
        // The cheap distance test runs before the navmesh raycast. With the default range, a point
        // 23 units away returns false without any raycast.
        if (Vector3.Distance(transform.position, position) > scanRange)
        {
            return false;
        }
        NavMeshHit hit;

        // ~0 tests against every navmesh area. A true result means the ray was blocked.
        bool isObstructed = DrarenixMendelUtils.WrappedNavMeshRayCast(transform.position, position, out hit, ~0, true);
        return !isObstructed;
    }

    /// <summary>
    /// Creates the AI context and the navmesh sampler and subscribes to player events.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        // A new context and sampler are created on every enable, so state held in the old ones
        // does not carry over.
        _context = new AlienContext(this);
        _navMeshSampler = new NavMeshSampler();
        MendelTools.PlayerEvents.Attach(this);
    }

    /// <summary>
    /// Unsubscribes from player events.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        MendelTools.PlayerEvents.Detach(this);
    }

    /// <summary>
    /// Resets the chase timer state, removes the NPC observation target
    /// and sets the state to not chasing.
    /// </summary>
    /// <param name="reason"></param>
    public void ForgetChase(string reason)
    {
        // if we're chasing someone, and we lost track of them
        if (_npcObservationTarget != null)
        {
            // Only a tracked NPC leads to a reset. With no target, the chase state is left alone,
            // so InvestigatingSound, for example, stays as it is.
            chaseTimerState = 0;
            _npcObservationTarget = null;
            SetChaseState(ChaseState.NotChasing, reason);
        }
    }

    /// <summary>
    /// Decides whether a scripted attack on Amanda should happen now.
    /// 
    /// Action: The first call picks a random attack time. Later calls return true once that time is reached.
    /// </summary>
    /// <returns></returns>
    public bool ScriptedAmandaAttackTick()
    {
        // While a NoRandomAmandaAttack instance exists, no scripted attack is scheduled or fired,
        // and the first-tick draw is also put off.
        if (NoRandomAmandaAttack.current != null)
        {
            return false;
        }
        if (firstAmandaTick)
        {
            firstAmandaTick = false;
            // Each else-if draws a new number. The overall chances are therefore 40% for 30–121,
            // 33% for 121–241, 18.9% for 241–360, 6.9% for 361–449 and about 1.2% for no attack.
            if (Random.Range(0, 100) < 40)
            {
                scriptedAATime = Random.Range(30f, 121f);
            }
            else if (Random.Range(0, 100) < 55)
            {
                scriptedAATime = Random.Range(121f, 241f);
            }
            else if (Random.Range(0, 100) < 70)
            {
                // These are the int overloads, which exclude the maximum, so this yields 241 to
                // 360 and the next yields 361 to 449.
                scriptedAATime = Random.Range(241, 361);
            }
            else if (Random.Range(0, 100) < 85)
            {
                scriptedAATime = Random.Range(361, 450);
            }
            else
            {
                scriptedAATime = -1;
            }

            return false;
        }
        else if (scriptedAATime > 0)
        {
            // With scriptedAATime 100, this turns true once UntilNightfall drops below 380. The
            // time is then cleared so the attack fires only once.
            bool doIt = (480 - MendelTools.NightFallSystem.UntilNightfall) > scriptedAATime;
            if (doIt)
            {
                scriptedAATime = -1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs every physics step.
    /// 
    /// Action: Updates timers, area tracking, kill and chase states of the Alien.
    /// </summary>
    private void FixedUpdate()
    {
        // Only this cooldown keeps counting during pauses and nightfall, because the early return
        // below comes after it.
        if (amandaAttackCooldownTimer > 0)
        {
            amandaAttackCooldownTimer -= Time.deltaTime;
        }
        // Outside active play or during nightfall, the alien is pinned to its own position, made
        // visible on the MonitorView layer, and every later step is skipped.
        if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress ||
            MendelTools.NightFallSystem.NightFallActive)
        {
            // move to your current position so that you stay there
            if (Vector3.Distance(Actor.transform.position, Actor.NavMeshAgent.destination) > 1f)
            {
                MoveTo(Actor.transform.position);
            }

            SetLayerForGameObjectAndItsChildren(Actor.Visual.gameObject, LayerMask.NameToLayer("MonitorView"));
            return;
        }

        if (hibernating)
        {
            waitTimer -= Time.deltaTime;
            if (waitTimer <= 0)
            {
                Debug.Log("HIBERNATION CANCELLED BY TIMER");
                hibernating = false;
            }
        }

        bool wasInDucts = _isInDucts;
        _isInDucts = false;
        NavMeshHit hit;
        // A 0.001 radius samples only the spot under the alien. If sampling fails, _isInDucts
        // stays false and counts as outside.
        if (NavMesh.SamplePosition(this.transform.position, out hit, 0.001f, NavMesh.AllAreas))
        {
            _isInDucts = (hit.mask & ductAreaMask) != 0;
        }
        // On an area switch the area timer restarts, and observers get ChangedArea followed by
        // EnterDucts or ExitDucts.
        if (_isInDucts != wasInDucts)
        {
            Debug.Log(LogText.AI("Xeno switched areas at " + _secondsInCurrentArea), this);
            _secondsInCurrentArea = 0f;
            if (handler != null)
            {
                handler(this, AlienEventArgs.ChangedArea(_isInDucts));
                if (IsInDucts)
                {
                    handler(this, AlienEventArgs.EnterDucts());
                }
                else
                {
                    handler(this, AlienEventArgs.ExitDucts());
                }
            }

            if (_isInDucts)
            {
                // pick new target when entering ducts
                float maxDistance = -1f;
                // Of travelDestinationCandidateCount random duct points, the farthest one wins.
                // With 2 candidates at 5 and 12 units, the 12-unit point is chosen. If every
                // sample fails, the previous destination is kept.
                for (int i = 0; i < travelDestinationCandidateCount; ++i)
                {
                    Vector3? randomPosition = _navMeshSampler.SamplePosition(Random.value, Random.value, ductAreaMask);
                    if (randomPosition != null)
                    {
                        float d = Vector3.Distance(transform.position, randomPosition.Value);
                        if (d > maxDistance)
                        {
                            _travelDestination = randomPosition.Value;
                            maxDistance = d;
                        }
                    }
                }
                if (InvisibleInDucts)
                {
                    SetLayerForGameObjectAndItsChildren(Actor.Visual.gameObject, LayerMask.NameToLayer("Invisible"));
                }
            }
            else if (InvisibleInDucts)
            {
                SetLayerForGameObjectAndItsChildren(Actor.Visual.gameObject, LayerMask.NameToLayer("MonitorView"));
            }
        }
        _secondsInCurrentArea += Time.deltaTime;
        if (randomNoiseCooldownTimer > 0f)
        {
            randomNoiseCooldownTimer -= Time.deltaTime;
        }

        // With slackRadius 0.7, a move of 0.5 units adds to slackTime, and a move of 0.8 resets it
        // and re-anchors there.
        if (Vector3.Distance(transform.position, slackPosition) > slackRadius)
        {
            slackTime = 0;
            slackPosition = transform.position;
        }
        else
        {
            slackTime += Time.deltaTime;
        }

        float duration = _isInDucts ? travelingDuration : roamingDuration;
        bool canUseAirDuctEntrance = _secondsInCurrentArea >= duration;

        bool triedPursuingAmanda = RecentlyTriedToPursueAmanda;
        Actor.debugAlienAirDuctsCoolDownLeft = duration - _secondsInCurrentArea;
        // && binds tighter than ||, so a recent Amanda pursuit opens entrances on its own.
        // Otherwise the alien needs enough time in its area and no XenoKillsHumanInteraction may
        // be active.
        bool accessButton = triedPursuingAmanda ||canUseAirDuctEntrance && XenoKillsHumanInteraction.current == null;
        bool currentOutside = Actor.movementTarget.y > 2;
        bool currentlyOutside = transform.position.y > 2;
        // When the move target and the alien are on opposite sides of height 2, for example a
        // target at y 3 and the alien at y 0.5, entrances are forced open so the path can cross
        // between them.
        bool wouldGetStuck = currentOutside != currentlyOutside;
        if (!accessButton && wouldGetStuck)
        {
            accessButton = true;
        }
        AreAirductEntrancesEnabled = accessButton;
        // Hibernation returns only after the entrance mask is updated, so noise, NPC and kill
        // handling pause while hibernating.
        if (hibernating)
        {
            return;
        }

        _noiseObservationTime += Time.deltaTime;
        // Arriving within 1 unit of the noise (squared distance of 1 or less) ends the observation
        // by zeroing its duration.
        if ((_noiseObservationPosition - transform.position).sqrMagnitude <= 1f)
        {
            _noiseObservationDuration = 0f;
        }
        if (_npcObservationTarget != null)
        {
            // force forget chasing something when NPC goes into hiding spot
            var npc = _npcObservationTarget.AIController as NPC;
            // The target is dropped when it hides, and the step ends so the chase code below does
            // not re-chase it this step.
            if (npc.IsInHidingSpot)
            {
                ForgetChase("NPC is hiding");
                return;
            }
        }

        if (HasKilled)
        {
            // killTimer is added to before phase 0 resets it, so phase 1 counts from the step
            // after phase 0.
            SetChaseState(ChaseState.HasKilledAndIsChilling);
            killTimer += Time.deltaTime;
            if (hasKilledState == 0)
            {
                killTimer = 0;
                // Clearing the target here means the chase block at the end of this method is
                // skipped until another NPC is seen.
                _npcObservationTarget = null;
                // find a spot to go to inside ducts (Moves to nearest entrance)
                AreAirductEntrancesEnabled = true;
                if (AirDucts.current != null)
                {
                    MoveTo(AirDucts.current.GetNearestEntrance(transform.position));
                }
                else
                {
                    Debug.Log(LogText.AI("No Airducts script in scene. Alien can't find entrance."));
                }
                hasKilledState = 1;
            }
            else if (hasKilledState == 1)
            {
                // after 8 seconds stall and come out at other side
                if (killTimer > 8)
                {
                    if (AirDucts.current != null)
                    {
                        MoveTo(AirDucts.current.GetFarthestEntrance(transform.position));
                    }
                    else
                    {
                        Debug.LogError(LogText.AI("Airducts current was null"));
                    }
                    hasKilledState = 2;
                    killTimer = 0;
                }
            }
            else
            {
                if (hasKilledState == 2)
                {
                    // killCoolDown - 8 is 37 seconds. Added to the 8 seconds of phase 1, the whole
                    // sequence lasts about 45 seconds before the alien can chase again.
                    if (killTimer > killCoolDown - 8)
                    {
                        HasKilled = false;
                        killTimer = 0;
                        hasKilledState = 0;
                        SetChaseState(ChaseState.NotChasing);
                    }
                }
            }
        }
        if (_npcObservationTarget != null)
        {
            if (_isNpcVisible)
            {
                SetChaseState(ChaseState.ChasingVisual);
                // begin chase timer
                if (chaseTimerState == 0)
                {
                    // The first visible step only starts the timer. chaseTimer then grows only on
                    // steps when the target is visible, and at 50 seconds in total the chase is
                    // dropped.
                    chaseTimerState = 1;
                    chaseTimer = 0;
                }
                else if (chaseTimerState == 1)
                {
                    chaseTimer += Time.deltaTime;
                    if (chaseTimer >= chaseTime)
                    {
                        ForgetChase("Chase max time reached");
                        chaseTimerState = 0;
                        return;
                    }
                }
                _npcObservationPosition = _npcObservationTarget.transform.position;
                // A mounted target is chased to the entry anchor of its mountable instead of its
                // own position.
                if (_npcObservationTarget.Mounter != null && _npcObservationTarget.Mounter.currentMountable != null)
                {
                    _npcObservationPosition = _npcObservationTarget.Mounter.currentMountable.entryAnchor.position;
                }
                // Entrances are opened so the chase path can pass through ducts.
                AreAirductEntrancesEnabled = true;
                MoveTo(_npcObservationPosition);
            }
            else
            {
                // Losing sight during ChasingVisual keeps that state. Only an unseen target with
                // no visual chase under way turns into InvestigatingSound.
                if (myChaseState != ChaseState.ChasingVisual)
                {
                    SetChaseState(ChaseState.InvestigatingSound);
                }
            }
        }
    }
    private void SetLayerForGameObjectAndItsChildren(GameObject target, int layer)
    {
        // The layer is set recursively on the whole hierarchy, because setting it on the root
        // alone does not change the children.
        target.layer = layer;

        for (int i = 0; i < target.transform.childCount; ++i)
        {
            SetLayerForGameObjectAndItsChildren(target.transform.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>
    /// Provides the AI context used by Apex AI.
    /// </summary>
    /// <param name="aiId"></param>
    /// <returns></returns>
    public IAIContext GetContext(System.Guid aiId)
    {
        return _context;
    }

    public void ResetAlien()
    {
        _isInDucts = false;
        _secondsInCurrentArea = 0f;
        _noiseObservationDuration = 0f;
        _travelDestination = Actor.transform.position;
        chaseTimer = 0;
        killTimer = 0;
        amandaInterest = 0f;
        scriptedAATime = -1;
        firstAmandaTick = true;
        hasAmandaLocation = false;
        HasKilled = false;
        waitTimer = 0f;


        // ForgetChase runs last, so its NotChasing event fires after the other fields are already
        // cleared. hibernating is not touched here.
        ForgetChase("Alien is reset");
    }

    // Keeps the previous chase state to be applied once the game has fully loaded.
    public override void ApplySavedData(ActorData data)
    {
        base.ApplySavedData(data);
        // A null detailedAIData starts from a clean reset. Otherwise the chase state is replayed
        // once play has begun.
        if(data.detailedAIData == null) { // if loading a new game
            ResetAlien();
        } else { // if loading a save 
            StartCoroutine(DeferredApplyChaseStateForDebugSaveSupport());    
        }   
    }
    IEnumerator DeferredApplyChaseStateForDebugSaveSupport() {
        // The loop waits until the session is in progress, then one more frame, before raising
        // events.
        while(MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) {
            yield return null;
        }
        // wait one more frame
        yield return null;
        Debug.Log($"{GetType().Name} {gameObject.name} {"DeferredApplyChaseStateForDebugSaveSupport"} t: {Time.time}");
        // The current state is swapped with previousState so that ChaseStateChanged sees the move
        // previousState → state again and re-raises its events. With NotChasing and
        // PursuingPlayer, observers get PursuingPlayer.
        var tempState = myChaseState;
        myChaseState = previousState;
        ChaseStateChanged(tempState, "applied save");
    }
    public override void OnReset()
    {
        base.OnReset();
        ResetAlien();
    }

    /// <summary>
    /// Sends the Alien towards the given waypoint, at attack speed when running
    /// and at investigation speed otherwise.
    /// </summary>
    public void ReceiveMoveToCommand(Waypoint targetPoint, bool run)
    {
        // This only records a speed, the movingTo flag and the location, and it moves nothing
        // directly.
        if (run)
        {
            goHibernateSpeed = attackSpeed;
        }
        else
        {
            goHibernateSpeed = investigationSpeed;
        }
        movingTo = true;
        hibernateLocation = targetPoint.transform.position;
    }

    public void ReceiveRandomNoise(Vector3 position)
    {
        // check if my cool down is ready
        if (randomNoiseCooldownTimer < 0.01)
        {
            Debug.Log("Alien hears random noise " + position);
            // A random noise counts with range 20 and stays observed for 10 seconds.
            OnHearNoise(position, 20, 10);
            randomNoiseCooldownTimer = randomNoiseCooldown;
        }
    }

    public void ReceiveHideToCommand(Waypoint targetPoint = null)
    {
        hibernating = true;
        goHibernateSpeed = investigationSpeed;
        // A 9999-second wait keeps the alien hibernating until ReceiveStopHidingCommand clears it.
        waitTimer = 9999f;
        if (targetPoint == null)
        {
            // With no waypoint given, the alien hides at the alien reset point closest to its
            // position.
            hibernateLocation = MendelTools.ActorTracker.AlienResetPoints.getClosestPoint(transform.position);
        }
        else
        {
            hibernateLocation = targetPoint.transform.position;
        }
    }

    public void ReceiveStopHidingCommand()
    {
        Debug.Log("STOP HIDING RECEIVED ALIEN");
        hibernating = false;
        waitTimer = 0;
        hibernationWaitingToCancel = false;
    }

    /// <summary>
    /// Aliens ignore tasks; this only logs a warning.
    /// </summary>
    /// <param name="task"></param>
    public override void SetTargetLocation(MapLocation task)
    {
        UnityEngine.Debug.LogWarning(LogText.AI("Alien ignores the puny task given to it. (not implemented)"));
    }

    /// <summary>
    /// Records a heard noise unless a louder noise is still being observed.
    /// </summary>
    /// <param name="position"> Position of the noise.</param>
    /// <param name="range"> Range of the noise.</param>
    /// <param name="duration"> How long the noise stays observed.</param>
    public void OnHearNoise(Vector3 position, float range, float duration)
    {
        // A new noise replaces the current one when none is active or its range is at least as
        // large. With range 20 active, a range-10 noise is ignored and another range-20 noise
        // replaces it.
        if (!HasNoiseObservation || range >= _noiseObservationRange)
        {
            _noiseObservationPosition = position;
            _noiseObservationRange = range;
            _noiseObservationDuration = duration;
            _noiseObservationTime = 0f;
        }
    }
    /// <summary>
    /// Tracks the NPC the Alien observes, switching to a closer target or when the current one is dead.
    /// </summary>
    /// <param name="newTarget"> The NPC seen or lost.</param>
    /// <param name="isVisible"> 
    /// Whether the target is visible to the Alien.
    /// </param>
    public void OnSeeNPC(ActorController newTarget, bool isVisible)
    {
        if (isVisible)
        {
            var npc = newTarget.AIController as NPC;
            // Every visible sighting sets AlienSeen to 3 on the NPC, even when it does not become
            // the target.
            npc.AlienSeen = 3;
            var npcPosition = newTarget.transform.position;
            float distanceToNpcObservationSq = (npcPosition - transform.position).sqrMagnitude;
            if (_npcObservationTarget == null)
            {
                _npcObservationTarget = newTarget;
                if (handler != null)
                {
                    handler(this, AlienEventArgs.SeesNPC(newTarget));    
                }
            }
            else if (distanceToNpcObservationSq <= (_npcObservationPosition - transform.position).sqrMagnitude || !_npcObservationTarget.IsAlive)
            {
                var prev = _npcObservationTarget;
                _npcObservationTarget = newTarget;
                if (handler != null)
                {
                    handler(this, AlienEventArgs.ChangesNPCTarget(newTarget, prev));    
                }
            }
            // The position and visibility are updated only for the tracked target, so sightings of
            // NPCs that were not chosen change nothing else.
            if (_npcObservationTarget == newTarget)
            {
                _npcObservationPosition = npcPosition;
                _isNpcVisible = true;
            }
        }
        else
        {
            // Losing sight of an NPC that is not the current target is ignored.
            if (newTarget == _npcObservationTarget)
            {
                _isNpcVisible = false;
            }
        }
    }

    public void DetectedByMTZ(MotionTrackerZone zone)
    {
        if (handler != null)
        {
            handler(this, AlienEventArgs.DetectedByMTZ(zone));    
        }
    }
    public void LostByMTZ(MotionTrackerZone zone)
    {
        if (handler != null)
        {
            handler(this, AlienEventArgs.LostByMTZ(zone));    
        }
    }
    private void OnDrawGizmosSelected()
    {
        if (DuctTarget != default(Vector3))
        {
            Gizmos.DrawSphere(DuctTarget, 0.5f);
        }
    }

    /// <summary>
    /// Reacts to player events.
    /// 
    /// Action: Raises the amandaInterest of the Alien when a door is used or instructions are given.
    /// </summary>
    /// <param name="sender"> The event source.</param>
    /// <param name="args"> The player event.</param>
    public void HandleEvent(System.Object sender, PlayerEventArgs args)
    {
        // Door use and given instructions each add 0.7 interest, but only while the Amanda attack
        // cooldown is below 0.1.
        if (args.Event == PlayerEventArgs.EventType.PoweredDoor ||
            args.Event == PlayerEventArgs.EventType.UnpoweredDoor) {
            RaiseAmandaInterest();
        }
        if (args.Event == PlayerEventArgs.EventType.GaveInstructions)
        {
            int count = args.Count;
            RaiseAmandaInterest();
        }
    }
    public bool RecentlyTriedToPursueAmanda {
        get {
            // With a timestamp of 10, this is true at 11.4 and false from 11.5 on.
            return Time.time - timestampLastTriedToPursueAmanda < 1.5f;
        }
    }
    public void Attach(IObserver<AlienEventArgs> observer)
    {
        // Removing the handler first keeps each observer subscribed once. The attach event goes
        // only to the new observer.
        handler -= observer.HandleEvent; // don't double subscribe
        handler += observer.HandleEvent;
        observer.HandleEvent(this, AlienEventArgs.OnAttachEvent());
    }
    public void Detach(IObserver<AlienEventArgs> observer)
    {
        handler -= observer.HandleEvent;
    }

    public bool IsInDucts
    {
        get
        {
            return _isInDucts;
        }
    }

    public bool IsTraveling
    {
        get
        {
            // With travelingDuration 30, this holds for the first 30 seconds in the ducts and
            // turns false after that.
            return IsInDucts && _secondsInCurrentArea < travelingDuration;
        }
    }

    public float SecondsInCurrentArea
    {
        get
        {
            return _secondsInCurrentArea;
        }
    }

    public Vector3 TravelDestination
    {
        get
        {
            return _travelDestination;
        }
    }

    public NavMeshSampler navMeshSampler
    {
        get
        {
            return _navMeshSampler;
        }
    }

    public bool HasNoiseObservation
    {
        get
        {
            // duration is zeroed when the alien reaches the noise, which makes this false at once.
            return _noiseObservationTime < _noiseObservationDuration;
        }
    }

    public Vector3 NoiseObservationPosition
    {
        get
        {
            return _noiseObservationPosition;
        }
    }

    public bool HasNpcObservation
    {
        get
        {
            return _npcObservationTarget != null;
        }
    }

    public Vector3 NpcObservationPosition
    {
        get
        {
            return _npcObservationPosition;
        }
    }

    public bool AreAirductEntrancesEnabled
    {
        get
        {
            return (Actor.NavMeshAgent.areaMask & ductEntranceAreaMask) != 0;
        }
        set
        {
            // Only the DuctEntrance bit of the agent's area mask is turned on or off. Every other
            // area bit is kept.
            int areaMask = Actor.NavMeshAgent.areaMask;
            bool entrancesAllowed = areaMask == (areaMask | ductEntranceAreaMask);
            if (value)
            {
                Actor.NavMeshAgent.areaMask |= ductEntranceAreaMask;
            }
            else
            {
                Actor.NavMeshAgent.areaMask &= ~ductEntranceAreaMask;
            }
        }
    }
}
