/*
 * Runs one game character: it lazily looks up its AI controller, nav agent, animator and mounting
 * handler, sets them up, and on each physics step picks a navigation target and hands it to the
 * NavMeshAgent. That target is a mount entry point, the movement target or a panic-run point. A
 * path is either left to the agent's destination property or calculated synchronously and reused
 * until the target moves. Navigation difficulty is flagged, and repeated failures within one
 * second switch the actor to the simpler mode for a while. Changes to availability, life,
 * commands, objective, selection, highlight, reset and saved data go to attached observers through
 * one event handler. FixedUpdate does nothing until Initialize has run and the play session is in
 * progress.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static MendelTools;
using PMobile.MultiTouch;
using TalvaTix.SaveData;
using UnityEngine;
using UnityEngine.AI;
using TalvaTix.Utilities;


namespace TalvaTix
{
    /// <summary>
    /// Chooses how SetFinalNavAgentDestination drives the agent: DestinationProperty assigns
    /// NavMeshAgent.destination and lets the agent plan, while AlwaysSyncCalculate computes the
    /// path itself with NavMesh.CalculatePath and reuses it while the destination stays put.
    /// </summary>
    public enum NavMeshAgentDestinationSetMode
    {
        DestinationProperty,
        AlwaysSyncCalculate
    }

    /// <summary>
    /// The kind of trouble most recently recorded by SetFinalNavAgentDestination; None is the
    /// field's default and this class never assigns it.
    /// </summary>
    public enum NavigationDifficultyType
    {
        None, // N/A
        /// <summary>
        /// Recorded when the cached path's final corner, measured horizontally at the destination's
        /// height, lies more than 0.25 units from the destination.
        /// </summary>
        PathDoesntTerminateAtDestionation,
        /// <summary>
        /// Recorded when the agent reports no path while the target is not yet reached.
        /// </summary>
        NoPath
    }

    /// <summary>
    /// Clicking any child of this object in the scene view selects this object.
    /// </summary>
    [SelectionBase]
    public class ActorController : TouchableElement,
        ISubject<ActorEventArgs>,
        IObserver<LevelObjectiveEventArgs>,
        IValidatable,
        IAliveState
    {
        /// <summary>
        /// Actors that are not NPCs have this overwritten with ApexPredator during Initialize.
        /// </summary>
        public Skills Skill = Skills.Unspecified;
        /// <summary>
        /// Initialize passes this to SetAvailable. Availability starts true, so a false value gives
        /// no highlight, because the highlight only appears on a change to available.
        /// </summary>
        public bool AvailableAtStart = true;

        /// <summary>
        /// While true, SetFinalNavAgentDestination uses DestinationProperty mode whatever the
        /// global setting is. TempOverridingDestMode holds it true for five seconds after repeated
        /// path errors. During that time the difficulty flag stays set but the difficulty timer
        /// stays at zero.
        /// </summary>
        public bool overrideDestModeToDestPropTemp;
        
        /// <summary>
        /// Per-actor switch, combined by OR with the global debug setting, that turns on navigation
        /// logging, path visualisation and target marker objects.
        /// </summary>
        public bool doDebugNavigation;

        /// <summary>
        /// A direction longer than 0.1 makes FixedUpdate replace the target with a point 5 units
        /// along it, at speed 3. OnReset clears it back to zero.
        /// </summary>
        public Vector3 overridePanicRunToDir = Vector3.zero;

        public Characters Character;
        /// <summary>
        /// Each non-null entry is initialised once during Initialize; null slots are skipped.
        /// </summary>
        public ExtendedBehavior[] SubComponents;
        public GameObject Visual;
        public GameObject MapVisual;
        public GameObject Collision;
        /// <summary>
        /// Listed in priority order: FindAvailableObjective returns the first non-null entry whose
        /// state is Available.
        /// </summary>
        public LevelObjective[] Objectives;

        public bool IsSelected => ActorTracker.SelectedActor == this;
        public bool DiedOnAnotherLevel { get; set; }

        /// <summary>
        /// Not serialised, so it never comes from the scene. StartNavTargetTesting sets it, and
        /// while it is true TryingToGetToHidingSpotTick returns without touching speed or target.
        /// </summary>
        [System.NonSerialized]
        public bool debugSuppressNavTargetUpdatingFromAI = false;
        private bool _alive = true;

        /// <summary>
        /// Where the agent heads when no mount target or panic direction overrides it. Initialize
        /// sets it to the actor's position and SetNavigationTarget updates it.
        /// </summary>
        public Vector3 movementTarget;
        private Collider _hitCollider;

        public bool HideCommandAvailable
        {
            get { return _hideCommandAvailable; }
            private set { _hideCommandAvailable = value; }
        }

        public bool StopGoCommandAvailable
        {
            get { return _stopGoCommandAvailable; }
            private set { _stopGoCommandAvailable = value; }
        }

        public bool HurryCommandAvailable
        {
            get { return _hurryCommandAvailable; }
            private set { _hurryCommandAvailable = value; }
        }

        public bool DrawInstructionsAvailable
        {
            get { return _drawInstructionsAvailable; }
            private set { _drawInstructionsAvailable = value; }
        }

        /// <summary>
        /// Each of these command-availability setters raises CommandAvailabilityChanged only when
        /// the value actually changes, so reapplying an unchanged saved value sends no event.
        /// </summary>
        public void SetHideAvailable(bool value)
        {
            if (HideCommandAvailable != value)
            {
                HideCommandAvailable = value;

                if (handler != null) handler(this, ActorEventArgs.CommandAvailabilityChanged(this));
            }
        }

        public void SetStopGoAvailable(bool value)
        {
            if (StopGoCommandAvailable != value)
            {
                StopGoCommandAvailable = value;

                if (handler != null) handler(this, ActorEventArgs.CommandAvailabilityChanged(this));
            }
        }

        public void SetHurryUpAvailable(bool value)
        {
            if (HurryCommandAvailable != value)
            {
                HurryCommandAvailable = value;

                if (handler != null) handler(this, ActorEventArgs.CommandAvailabilityChanged(this));
            }
        }

        public void SetDrawInstructionsAvailable(bool value)
        {
            if (DrawInstructionsAvailable != value)
            {
                DrawInstructionsAvailable = value;

                if (handler != null) handler(this, ActorEventArgs.CommandAvailabilityChanged(this));
            }
        }

        /// <summary>
        /// Finds and caches the first non-trigger collider under Collision, in
        /// GetComponentsInChildren order. If none exists it returns null and searches again on the
        /// next access. Once cached, it keeps the collider even if Collision is reassigned.
        /// </summary>
        public Collider HitCollider
        {
            get
            {
                if (_hitCollider == null && Collision != null)
                {
                    var colliders = Collision.GetComponentsInChildren<Collider>();

                    for (int i = 0; i < colliders.Length; i++)
                    {
                        if (!colliders[i].isTrigger)
                        {
                            _hitCollider = colliders[i];
                            break;
                        }
                    }
                }

                return _hitCollider;
            }
        }

        public LevelObjective CurrentObjective { get; private set; }
        /// <summary>
        /// Looks only on this GameObject. Unity's null check is also true for a destroyed
        /// component, so the lookup then repeats.
        /// </summary>
        public ActorMountingHandler Mounter
        {
            get
            {
                if (m_Mounter == null)
                {
                    m_Mounter = GetComponent<ActorMountingHandler>();
                }

                return m_Mounter;
            }
        }

        private ActorMountingHandler m_Mounter;

        public BaseTask TargetWorkable { get; private set; }

        private AIController _aiController;

        /// <summary>
        /// Cached after the first non-null lookup; a null result is looked up again on every
        /// access. Initialize, SetObjective and OnReset use it without a null check, so an actor
        /// needs an AI controller.
        /// </summary>
        public AIController AIController
        {
            get
            {
                if (_aiController == null)
                {
                    _aiController = this.FetchComponentInChildren<AIController>();
                }

                return _aiController;
            }
        }

        private NavMeshAgent _navAgent;


        /// <summary>
        /// Cached after the first non-null lookup and looked up again while missing. Most
        /// navigation code dereferences it directly.
        /// </summary>
        public NavMeshAgent NavMeshAgent
        {
            get
            {
                if (_navAgent == null)
                {
                    _navAgent = this.FetchComponent<NavMeshAgent>();
                }

                return _navAgent;
            }
        }

        private ActorAnimation_root _actorAnimator;

        /// <summary>
        /// Optional. Initialize and DisAssociateWithMovementLUT both check for null before using
        /// it.
        /// </summary>
        public ActorAnimation_root ActorAnimation_root
        {
            get
            {
                if (_actorAnimator == null)
                {
                    _actorAnimator = this.FetchComponentInChildren<ActorAnimation_root>();
                }

                return _actorAnimator;
            }
        }

        private Transform debugNavDestionationObj;
        /// <summary>
        /// Static, so one setting applies to every actor; overrideDestModeToDestPropTemp can
        /// override it for a single actor.
        /// </summary>
        public static NavMeshAgentDestinationSetMode globalDestionationSetMode = NavMeshAgentDestinationSetMode.AlwaysSyncCalculate;
        /// <summary>
        /// The last destination given to SetFinalNavAgentDestination. HasReachedTarget and the
        /// final-corner difficulty check measure against it.
        /// </summary>
        private Vector3 currFinalNavDestination = Vector3.zero;

        /// <summary>
        /// Set when a destination pass ends without a path corner. It forces a recalculation on the
        /// next pass even if the destination has not moved, and that pass clears it.
        /// </summary>
        private bool needToRePathFlag;

        /// <summary>
        /// Number of corners GetCornersNonAlloc copied into cornersCached on the latest pass.
        /// </summary>
        private int cornerCount;
        private Transform lastCornMarker;

        public bool Available
        {
            get { return _available; }
            private set { _available = value; }
        }

        public bool IsAlive
        {
            get { return _alive; }
            private set { _alive = value; }
        }

        /// <summary>
        /// True for every character except Unspecified and Xeno. Only these actors receive
        /// objectives, can be selected through SelectActor, and are checked for duplicates.
        /// </summary>
        public bool IsNPC
        {
            get { return Character != Characters.Unspecified && Character != Characters.Xeno; }
        }

        /// <summary>
        /// Resets the movement target to the current spot first, so the first physics step does not
        /// send the agent back to a stale position. Initialises the AI controller always, and the
        /// animator and sub-components only when present. Captures the start pose for OnReset, and
        /// sets Initialized last so FixedUpdate stays idle until everything before it is done.
        /// </summary>
        public override void Initialize()
        {
            movementTarget = transform.position;
            InitializeIfNotInitialized(AIController);
            if (ActorAnimation_root != null)
            {
                InitializeIfNotInitialized(ActorAnimation_root);
            }
            
            if (SubComponents != null && SubComponents.Length > 0)
            {
                for (int i = 0; i < SubComponents.Length; i++)
                {
                    if (SubComponents[i] == null)
                    {
                        continue;
                    }
                    InitializeIfNotInitialized(SubComponents[i]);
                }
            }

            IsAlive = true;
            // Showing the highlight only matters when this call turns the actor available, for
            // example on a re-enable after it had been made unavailable.
            SetAvailable(AvailableAtStart, true);
            StoreStuffForRetry();

            if (IsNPC)
            {
                AssignHighestPriorityObjectiveAvailable();
            }
            else
            {
                Skill = Skills.ApexPredator;
            }
            
            Initialized = true;
        }

        /// <summary>
        /// Runs once per physics step: the highlight timer, then target selection, then the
        /// destination pass, then the mounter update.
        /// </summary>
        private void FixedUpdate()
        {
            if (!Initialized || PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }
            
            // Inside FixedUpdate Unity's Time.deltaTime returns the fixed step. The highlight
            // started by SetAvailable is switched off and the timer reset once Tick reports it is
            // done.
            if (_availabilityHighlight.Running)
            {
                if (_availabilityHighlight.Tick(Time.deltaTime))
                {
                    SetHighlight(false);
                    _availabilityHighlight.Reset();
                }
            }

            Vector3 navTarg;
            // An actor other than the Xeno that has a mount target steers to that mountable's
            // entry anchor instead of movementTarget.
            if ( !(this.Character == Characters.Xeno)  &&  !(Mounter == null)  &&  !(Mounter.targetMountable == null) )
            {
                navTarg = Mounter.targetMountable.entryAnchor.position;
            }
            else
            {
                navTarg = movementTarget;
            }
            
            if (currentkillingInteractionDyingIn != null)
            {
                // we need to give the xeno a little bit of wiggle room in this case because there are interactions which can trigger and have the xeno take over movement.
                float dist = Vector3.Distance(transform.position, navTarg);
                
                // For example, an actor 1 unit from its target during a killing interaction gets a
                // target 3 units straight ahead, so the agent keeps walking instead of counting as
                // arrived.
                if (dist < 3)
                {
                    navTarg = transform.position + transform.forward * 3;
                }
            }
            
            // don't treat this as rigid, make this takeover purposeful
            if (overridePanicRunToDir.magnitude > 0.1f)
            {
                // Normalising keeps the run offset at exactly 5 units. For example, a direction of
                // (0,0,2) becomes (0,0,1), so the target is the position plus (0,0,5), and that
                // point is then clamped onto the nav mesh.
                overridePanicRunToDir = overridePanicRunToDir.normalized;
                SetNavigationSpeed(3f);
                navTarg = transform.position + (overridePanicRunToDir * 5f);
                navTarg = DrarenixMendelUtils.ClampPosToNavMesh(navTarg, true, false);
                
                Debug.DrawRay(transform.position, overridePanicRunToDir);
                Debug.DrawRay(navTarg, Vector3.up);
            }

            // Called every step even when the target has not moved; the method itself decides
            // whether a path recalculation is needed.
            SetFinalNavAgentDestination(navTarg);

            if (Mounter != null)
            {
                bool isOverridingPanicDir = overridePanicRunToDir.magnitude > 0.1f;

                // The mounter's update is skipped only while a panic direction is active during
                // the Mounting, UnMounting or Mounted phase. The panic run then owns movement
                // outright.
                bool isMoveTakeoverActiveRigidly = isOverridingPanicDir && (Mounter.currentMountingPhase == ActorMountingPhase.Mounting || Mounter.currentMountingPhase == ActorMountingPhase.UnMounting || Mounter.currentMountingPhase == ActorMountingPhase.Mounted);

                if (!isMoveTakeoverActiveRigidly)
                {
                    Mounter.ManuallyCalledUpdate();
                }
            }
        }
        
        /// <summary>
        /// Records the destination and moves the debug markers. It then either assigns the agent's
        /// destination or recalculates and sets a path when the destination has moved, a repath was
        /// flagged or the agent has lost its path. Finally it reads the cached path's corners to
        /// update the difficulty flag, its type and its timer.
        /// </summary>
        void SetFinalNavAgentDestination(Vector3 inPos)
        {
            currFinalNavDestination = inPos;
            
            // handle debug vis
            if (debugNavDestionationObj == null)
            {
                // Created once per actor on the first pass and kept as scene roots; this class
                // never destroys them.
                debugNavDestionationObj = new GameObject("debugNavDestionationObj " + name).transform;
                debugNavDestionationObj.ZeroOutTransform();
                lastCornMarker = new GameObject("debuglastCornMarker " + name).transform;
                // Places the corner marker at the same sibling index as the destination marker, so
                // the two sit together in the hierarchy.
                lastCornMarker.SetSiblingIndex(debugNavDestionationObj.GetSiblingIndex());
            }

            debugNavDestionationObj.transform.position = inPos;
            bool gotCorn = false;

            // Returning here leaves the difficulty fields and timer unchanged from the previous
            // pass.
            if (NavMeshAgent == null)
            {
                Debug.LogError(name + " no NaNavMeshAgent?!");
                return;
            }

            NavMeshAgentDestinationSetMode mode = globalDestionationSetMode;
            
            if (overrideDestModeToDestPropTemp)
            {
                mode = NavMeshAgentDestinationSetMode.DestinationProperty;
            }

            // method 1 just let nav agent figure it out
            if (mode == NavMeshAgentDestinationSetMode.DestinationProperty)
            {
                NavMeshAgent.destination = inPos;
                
            }
            else // method 2 try to be smarta bout it
            {
                // Within 0.1 units of the destination nothing more is done, including the corner
                // marker, difficulty flags and timer, which keep their last values.
                bool closeEnoughToNotBotherSettingDest = Vector3.Distance(NavMeshAgent.nextPosition, inPos) < 0.1f;
                if (closeEnoughToNotBotherSettingDest)
                {
                    return;
                }

                bool globalDoDebugNav = this.doDebugNavigation || GlobalGameSettings.globalDoDebugNavigation;
                // This is a squared distance, so the 0.1 threshold is about 0.316 units. For
                // example, a path last set to (0,0,0) gives 0.09 for a destination at (0.3,0,0),
                // so the path is reused; a destination at (0.4,0,0) gives 0.16, so the path is
                // recalculated.
                float distSqrLastSetPosVsFinal = Vector3.SqrMagnitude(lastSuccessfulGotPathTo - inPos);
                
                bool shouldCalculateAndSetNewDest = distSqrLastSetPosVsFinal > 0.1f;
                
                // A pending repath flag from the previous pass forces a recalculation and is
                // cleared, whatever the distance check decided.
                if (needToRePathFlag)
                {
                    if (!shouldCalculateAndSetNewDest && 
                        MendelDebug.DoHeavyLogging
                        && !(this.AIController is CritterAI))
                    {
                        // for now just make warnings
                        Debug.Log(name + " NavMeshPath needToRePathFlag was set but shouldCalc no true by diff");
                    }

                    needToRePathFlag = false;
                    shouldCalculateAndSetNewDest = true;
                }

                if (!shouldCalculateAndSetNewDest)
                {
                    // Even with an unchanged destination, a recalculation is forced if the agent
                    // no longer holds a path.
                    if (!NavMeshAgent.hasPath)
                    {
                        if (globalDoDebugNav)
                        {
                            Debug.LogError(name + " NavMeshPath hasPath is false, forcing recalc even though have cached path", this);
                        }
                        shouldCalculateAndSetNewDest = true;
                    }
                }
                
                // conditionally recalc path / set it on navagent
                if (shouldCalculateAndSetNewDest)
                {
                    SyncCalculateAndSetNavDest(inPos);
                }
                else // success and nothing changed, lets just reuse cached path
                {
                    // Counts a cache hit for the profiler; the agent keeps the path it already
                    // has.
                    NavMeshQueryProfiler.HitCached(this);
                }
            }
            
            // now do debug vis regardless
            cornerCount = (pathCached.GetCornersNonAlloc(cornersCached));
            isHavingNavigationDifficulties = false;

            // While the temporary override is active the actor always counts as having difficulty,
            // but the timer below is held at zero.
            if (this.overrideDestModeToDestPropTemp)
            {
                isHavingNavigationDifficulties = true;
            }
            else if (!HasReachedTarget && cornersCached != null)
            {
                if (!NavMeshAgent.hasPath)
                {
                    isHavingNavigationDifficulties = true;
                    lastNavDifficultyType = NavigationDifficultyType.NoPath;
                }
                
                // gotCorn is only set in this branch, so a reached target or the override mode
                // also ends with the repath flag set.
                if (cornerCount > 0)
                {
                    Vector3 lastCorn = cornersCached[cornerCount - 1];
                    lastCornMarker.transform.position = lastCorn;
                    gotCorn = true;
                    
                    // Projects the last corner onto the destination's height so that only
                    // horizontal error counts. For example, a corner at (1,5,0) and a destination
                    // at (1,0,0.2) project to (1,0,0), an error of 0.2, which is within 0.25 and
                    // is not flagged.
                    Vector3 lastCornOnFinalDestPlane = new Vector3(lastCorn.x, currFinalNavDestination.y, lastCorn.z);
                    float errFinalCornerPos = Vector3.Distance(currFinalNavDestination, lastCornOnFinalDestPlane);
                    bool notInSamePlace = errFinalCornerPos > 0.25f;
                    
                    if (notInSamePlace)
                    {
                        isHavingNavigationDifficulties = true;
                        lastNavDifficultyType = NavigationDifficultyType.PathDoesntTerminateAtDestionation;
                        lastNavDiffDestLastCornDiff = errFinalCornerPos;
                    }
                }
            }

            if (!gotCorn)
            {
                lastCornMarker.gameObject.SetActive(false);
                // An existing comment already names the consequence; the flag is consumed at the
                // start of the next recalculation decision.
                needToRePathFlag = true; // since we have no path, need to repath next time
            }
            else
            {
                lastCornMarker.gameObject.SetActive(true);
            }
            
            // Accumulates how long difficulty has lasted without a break; any clean pass, or the
            // override mode, resets it to zero.
            if (isHavingNavigationDifficulties && !overrideDestModeToDestPropTemp)
            {
                hasHadNavDifficultiesForTimer += Time.deltaTime;
            }
            else
            {
                hasHadNavDifficultiesForTimer = 0;
            }
            
        }

        /// <summary>
        /// True when the agent's next position is within about 0.316 units (squared distance under
        /// 0.1) of the last final destination, with height included.
        /// </summary>
        public bool HasReachedTarget
        {
            get
            {
                float distSqr = Vector3.SqrMagnitude(NavMeshAgent.nextPosition - currFinalNavDestination);

                bool reached = distSqr < 0.1f;
                return reached;
            }
        }

        /// <summary>
        /// Shown under this heading in the inspector; the navigation code writes these fields every
        /// pass.
        /// </summary>
        [Header("READONLY")]
        public bool isHavingNavigationDifficulties;
        public NavigationDifficultyType lastNavDifficultyType;
        public float hasHadNavDifficultiesForTimer;
        public float lastNavDiffDestLastCornDiff;
        public float debugAlienAirDuctsCoolDownLeft;


        NavMeshPath pathCached;
        Vector3 lastSuccessfulGotPathTo = Vector3.zero;
        /// <summary>
        /// A fixed buffer, so corner reads allocate nothing; paths with more than 200 corners are
        /// cut off at 200.
        /// </summary>
        Vector3[] cornersCached = new Vector3[200];
        /// <summary>
        /// Path errors counted within the current whole second of real time; NavHitSomeErr resets
        /// it when the second changes.
        /// </summary>
        private int errsBeforeDoingSomethingThisSec = 0;

        /// <summary>
        /// Computes a path from the agent's next position to inPos on the agent's area mask into
        /// the reused pathCached. The path goes to the agent only if the calculation succeeded with
        /// more than one corner. An accepted path records inPos in lastSuccessfulGotPathTo, which
        /// lets SetFinalNavAgentDestination skip work later. Any other outcome ends in
        /// NavHitSomeErr. Profiler samples bracket the whole method.
        /// </summary>
        void SyncCalculateAndSetNavDest(Vector3 inPos)
        {
            bool globalDoDebugNav = this.doDebugNavigation || GlobalGameSettings.globalDoDebugNavigation;

            NavMeshQueryProfiler.BeginPathPerfSample(NavMeshAgent);
            
            if (pathCached == null)
            {
                pathCached = new NavMeshPath();
            }
        
            // CalculatePath can succeed with a partial path. Whether the path really ends within
            // 0.1 units of the target is checked next, but that result only drives a warning, and
            // a partial path is still set on the agent.
            bool gotPath = NavMesh.CalculatePath(NavMeshAgent.nextPosition, inPos, NavMeshAgent.areaMask, pathCached);

            // Short-circuiting means the corners are only indexed when a path was returned.
            bool pathDoesTerminateAtEnd = gotPath && Vector3.Distance(pathCached.corners[pathCached.corners.Length - 1], inPos) < 0.1f;

            if (!pathDoesTerminateAtEnd && MendelDebug.DoHeavyLogging)
            {
                Debug.LogWarning(name + " NavMeshPath !doesTerminateAtEnd", this);
            }

            bool pathGreaterThanOneCorn = pathCached.corners.Length > 1;

            if (gotPath && pathGreaterThanOneCorn)
            {
                // lastSuccessfulGotPathTo changes only when the agent accepts the path, so a
                // refused path is retried on the next pass.
                bool setPath = this.NavMeshAgent.SetPath(pathCached);

                if (setPath)
                {
                    lastSuccessfulGotPathTo = inPos;
                    
                    if (globalDoDebugNav)
                    {
                        Debug.LogError(name + " NavMeshPath success calculating+setting path", this);
                        LeaveVisualizedPath(pathCached, Time.frameCount + " " + name + " succesfully calculated + set path", 10f);
                    }
                    
                }
                else if (!complainedAboutPathFail || globalDoDebugNav)
                {
                    // Outside debug mode this is logged at most once per actor, because
                    // complainedAboutPathFail is never cleared here.
                    Debug.LogError(name + " NavMeshPath !couldSetPath", this);
                    complainedAboutPathFail = true;
                }
            }
            else
            {
                // hit error

                // not enough of these to warrant really logging in nontrivial amounts
                if (!gotPath && MendelDebug.DoHeavyLogging) Debug.LogError(name + " NavMeshPath !couldCalcPath", this);

                // this is throwing wayy too many log messages for some reason....
                if (!pathGreaterThanOneCorn)
                {
                    if (MendelDebug.DoHeavyLogging) Debug.LogError(name + " NavMeshPath just one corner in path so invalid", this);

                    // A single-corner result while the agent is on an off-mesh link triggers a
                    // rate-limited nudge.
                    if (this.NavMeshAgent.isOnOffMeshLink)
                    {
                        this.TryNudgeABit();
                    }
                }

                // second chance plan b!
                // also complain about it somehow alittle bit
                NavHitSomeErr();
            }

            NavMeshQueryProfiler.EndPathPerfSample();
        }

        private int lastSec = -1;

        /// <summary>
        /// Counts path errors per whole second of realtimeSinceStartup, restarting the count when
        /// the second changes. While the actor is mounting, the count still goes up but nothing
        /// further happens. After repeated errors it can log a possible air-duct cause for the
        /// Xeno, or switch to the temporary destination-property mode.
        /// </summary>
        void NavHitSomeErr()
        {
            int thisSec = (int) Time.realtimeSinceStartup;
            if (thisSec != lastSec) // first error this second
            {
                errsBeforeDoingSomethingThisSec = 0;
            }

            errsBeforeDoingSomethingThisSec++;
            
            if (this.Mounter != null && this.Mounter.currentMountingPhase != ActorMountingPhase.Idle)
            {
                Debug.LogWarning(name + " Not changing running TempOverridingDestMode - actor mounting");
                return;
            }

            // Fires only on the fourth error within a second, and only for the Xeno. A destination
            // more than 0.5 units above or below the agent, with air duct entrances disabled on
            // the Alien controller, is logged as a likely cause.
            if (errsBeforeDoingSomethingThisSec == 4 && this.Character == Characters.Xeno)
            {
                float xenoCheckDist = currFinalNavDestination.y - NavMeshAgent.nextPosition.y;
                bool destOnNewFloor = Mathf.Abs(xenoCheckDist) > 0.5f;
                if (destOnNewFloor)
                {
                    bool areAirductsEnabled = this.Alien.AreAirductEntrancesEnabled;
                    if (!areAirductsEnabled)
                    {
                        DrarenixImportantLog.Log("Xeno probably failing in navigation because it doesn't have air duct entrances enabled! Please report this condition");
                    }
                }
            }
            
            // The sixth error in the same second resets the count and starts the override unless
            // one is already running. For example, six failures during second 10 trigger it, while
            // a failure at 11.0 starts the count again at one.
            if (errsBeforeDoingSomethingThisSec > 5)
            {
                errsBeforeDoingSomethingThisSec = 0;

                if (!overrideDestModeToDestPropTemp)
                {
                    StartCoroutine(TempOverridingDestMode());
                }
            }

            lastSec = thisSec;
        }

        /// <summary>
        /// Switches this actor to destination-property mode for five seconds of scaled game time
        /// and then hands control back to the global mode.
        /// </summary>
        IEnumerator TempOverridingDestMode()
        {
            Debug.Log(this.name + " TempOverridingDestMode");
            overrideDestModeToDestPropTemp = true;

            yield return new WaitForSeconds(5f);

            overrideDestModeToDestPropTemp = false;
        }

        /// <summary>
        /// Starts at -100 so the first nudge is not held back by the five-second spacing.
        /// </summary>
        private float lastNudge = -100;
        private bool complainedAboutPathFail = false;

        /// <summary>
        /// At most once every five real seconds, moves the actor up to about 2 units in a random
        /// direction. The nudge point is replaced by the hit position when the wrapped nav-mesh
        /// raycast from the current position reports a hit; otherwise the raw point is used. Both
        /// the transform and the agent are then moved there.
        /// </summary>
        void TryNudgeABit()
        {
            float elapsedTimeSinceNudge = Time.realtimeSinceStartup - lastNudge;

            if (elapsedTimeSinceNudge > 5f)
            {
                lastNudge = Time.realtimeSinceStartup;

                Debug.LogWarning(name + " NavMeshPath Trying to nudge this guy a bit because maybe it helps?");

                Vector3 nudgeDir = Random.insideUnitCircle;
                // Copies the circle's second coordinate into z; the vector's y keeps that same
                // value.
                nudgeDir.z = nudgeDir.y;

                Vector3 nudgePos = this.NavMeshAgent.nextPosition + nudgeDir * 2;

                NavMeshHit hit;
                bool gotNearestOfNudgePos =
                    DrarenixMendelUtils.WrappedNavMeshRayCast(this.NavMeshAgent.nextPosition, nudgePos, out hit,
                        this.NavMeshAgent.areaMask);

                if (gotNearestOfNudgePos)
                {
                    nudgePos = hit.position;
                }

                this.transform.position = nudgePos;
                this.NavMeshAgent.Warp(nudgePos);
            }
        }

        /// <summary>
        /// Convenience overload that reads the path's corners and draws them.
        /// </summary>
        public static void LeaveVisualizedPath(NavMeshPath inPath, string str, float destroyIn)
        {
            Vector3[] corners = inPath.corners;
            LeaveVisualizedPath(corners, str, destroyIn);
        }

        /// <summary>
        /// Builds a temporary marker group: a small sphere without a collider at each corner and a
        /// grey cylinder between each pair of consecutive corners, all under one parent that is
        /// destroyed after destroyIn seconds. Children are placed with world positions, so where
        /// the parent sits does not move them.
        /// </summary>
        public static void LeaveVisualizedPath(Vector3[] corns, string str, float destroyIn) {

            GameObject parent = new GameObject("VisualizedPath " + corns.Length + " corners " + str);

            if (corns.Length > 1)
            {
                parent.transform.position = corns.First();
            }

            for (int i = 0; i < corns.Length; i++)
            {
                GameObject cornDebug = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                GameObject.DestroyImmediate(cornDebug.GetComponent<Collider>());
                cornDebug.transform.localScale = Vector3.one * 0.1f;
                cornDebug.name = "corner " + i;
                cornDebug.transform.parent = parent.transform;
                cornDebug.transform.position = corns[i];
                
                if (i != corns.Length - 1) {

                    GameObject ggg = MakeDebugCylinder(corns[i], corns[i+1], Color.grey, "line", 99999f, 0.1f);
                    ggg.transform.parent = parent.transform;
                }
            }

            GameObject.Destroy(parent.gameObject, destroyIn);
        }

        /// <summary>
        /// Unity's cylinder primitive is 2 units tall, so a y scale of half the distance makes it
        /// span the segment exactly. It is centred at the midpoint, aimed with LookAt, and tilted
        /// 90 degrees about x so that its long axis lies along the segment. For example, from
        /// (0,0,0) to (0,0,4) the scale is (0.1,2,0.1) and the position is (0,0,2). Passing moveOld
        /// reuses an existing object instead of creating one.
        /// </summary>
        public static GameObject MakeDebugCylinder(Vector3 startPosition, Vector3 endPosition, Color color, string inName,
            float time = 0.1f, float width = 0.1f, GameObject moveOld = null, bool removeCollider = true)
        {
            GameObject cube;
            
            if (moveOld == null)
            {
                cube = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
            }
            else
            {
                cube = moveOld;
            }

            
            cube.name = inName;

            // Resetting to one first keeps a reused object's width from compounding with its old
            // scale.
            cube.transform.localScale = Vector3.one;
            Vector3 newScale = cube.transform.localScale * width;

            newScale.y = Vector3.Distance(startPosition, endPosition) / 2;
            cube.transform.localScale = newScale;

            cube.transform.position = Vector3.Lerp(startPosition, endPosition, 0.5f);
            cube.transform.LookAt(endPosition);
            cube.transform.Rotate(90, 0, 0, Space.Self);

            return cube;
        }

        private bool _available = true;

        /// <summary>
        /// Clamps speed to the range 0 to 3, or 0 to 8 for the Xeno. For example, a request of 5
        /// becomes 3 for an NPC but stays 5 for the Xeno. In debug mode it logs only when the speed
        /// changes, unless logging of unchanged values is switched on.
        /// </summary>
        public void SetNavigationSpeed(float spd)
        {
            float limit = 3;
            if (Character == Characters.Xeno)
            {
                limit = 8;
            }

            spd = Mathf.Clamp(spd, 0, limit);

            bool doRevpeatForNComplainIfUnchanged =
                (doDebugNavigation || GlobalGameSettings.globalDoDebugNavigation) &&
                (GlobalGameSettings.navDebugLogEvenIfUnchanged || !Mathf.Approximately(spd, NavMeshAgent.speed));
            
            if (doRevpeatForNComplainIfUnchanged)
            {
                Debug.Log(Time.frameCount + " NavDebug SetNavigationSpeed " + name + " " + spd, this);
            }
            
            NavMeshAgent.speed = spd;
        }

        /// <summary>
        /// Only stores movementTarget; FixedUpdate turns it into the agent's destination on the
        /// next physics step. In debug mode each logged change, meaning a move of more than 0.1
        /// units, also leaves a named marker object in the scene.
        /// </summary>
        public void SetNavigationTarget(Vector3 inTarg)
        {
            bool doRevpeatForNComplainIfUnchanged = (doDebugNavigation || GlobalGameSettings.globalDoDebugNavigation) && (GlobalGameSettings.navDebugLogEvenIfUnchanged || Vector3.SqrMagnitude(inTarg - movementTarget) > 0.01f);
            
            if (doRevpeatForNComplainIfUnchanged)
            {
                Debug.Log(Time.frameCount + " NavDebug SetNavigationTarget " + name + " " + inTarg, this);
                var go3 = new GameObject(Time.frameCount + " navtargetdebug " + name);
                go3.transform.position = inTarg;
            }
            
            movementTarget = inTarg;
        }


        /// <summary>
        /// Initialises and registers with the tracker only when the tracker is ready; objective
        /// events are subscribed to in either case. Because Initialize runs on every enable,
        /// re-enabling also re-captures the start pose.
        /// </summary>
        protected override void OnEnable()
        {
            Debug.Log(string.Format("{0} {1} {2} t: {3}", this.GetType().Name, gameObject.name, "enabled actorcontroller", Time.time));
            base.OnEnable();

            if (ActorTracker.Initialized)
            {
                Initialize();
                ActorTracker.RegisterActor(this);
            }
            
            LevelObjectiveSystem.Attach(this);
        }

        /// <summary>
        /// Deselection is announced before deregistration, and the objective subscription is always
        /// removed, matching OnEnable.
        /// </summary>
        protected override void OnDisable()
        {
            Debug.Log(LogText.System(string.Format("{0} {1} {2} t: {3}", this.GetType().Name, gameObject.name, "disabled actorcontroller", Time.time)), this);
            base.OnDisable();

            if (IsSelected)
            {
                OnActorDeselected();
            }

            if (ActorTracker.Initialized)
            {
                ActorTracker.DeregisterActor(this);
            }
            
            LevelObjectiveSystem.Detach(this);
        }

        private TickTimer _availabilityHighlight = new TickTimer();

        /// <summary>
        /// Logs, then shows a highlight only on a change to available when showHighlight is set,
        /// and deselects the actor if it becomes unavailable. Both AvailabilityChanged and
        /// SetAvailable or SetUnavailable are raised even if the value did not change.
        /// </summary>
        public void SetAvailable(bool value, bool showHighlight = true)
        {
            if (value)
            {
                Debug.Log(LogText.Gameplay(Character + " was set available"));
            }
            else
            {
                Debug.Log(LogText.Gameplay(Character + " was set unavailable"));
            }

            bool wasAvailable = Available;
            Available = value;

            if (showHighlight && Available != wasAvailable)
            {
                if (Available)
                {
                    SetHighlight(true);
                    _availabilityHighlight.Start(3);
                }
            }

            if (!Available && IsSelected)
            {
                ActorTracker.DeselectActor();
            }

            if (handler != null)
            {
                handler(this, ActorEventArgs.AvailabilityChanged(this));

                if (Available)
                {
                    handler(this, ActorEventArgs.SetAvailable(this));
                }
                else
                {
                    handler(this, ActorEventArgs.SetUnavailable(this));
                }
            }
        }

        /// <summary>
        /// Reviving clears the xeno-attack dying flag and dying stops any work in progress. Showing
        /// and hiding the parts is left to the SettingAlive coroutine, which needs the object to be
        /// active to start.
        /// </summary>
        public void SetAlive(bool value)
        {
            if (value)
            {
                Debug.Log(LogText.Gameplay(Character + " is alive!"));
            }
            else
            {
                Debug.Log(LogText.Gameplay(Character + " Died!!"));
            }

            IsAlive = value;
            
            if (IsAlive)
            {
                deadOrDyingFromXenoAttackInteraction = false;
            }

            if (!IsAlive && TargetWorkable != null)
            {
                StopWorking();
            }

            StartCoroutine(SettingAlive());
        }

        [Header("DONT ASSIGN")]
        public XenoKillsHumanInteraction currentkillingInteractionDyingIn = null;
        public bool deadOrDyingFromXenoAttackInteraction;

        public XenoKillsHumanInteraction currentKillinInteractionKillingIn;
        private System.EventHandler<ActorEventArgs> handler;
        public bool hideCommandButtonPressUnProcessed;
        public bool hideCommandGreySolved = true;

        /// <summary>
        /// On death it waits frame by frame until currentkillingInteractionDyingIn is cleared, so
        /// the body stays visible through the kill interaction. It then switches Collision, Visual,
        /// MapVisual and the AI object to match IsAlive as read at that moment, so a revive during
        /// the wait shows the actor again.
        /// </summary>
        IEnumerator SettingAlive()
        {
            if (!IsAlive && currentkillingInteractionDyingIn != null)
            {
                while (currentkillingInteractionDyingIn != null)
                {
                    yield return null;
                }
            }

            if (Collision != null) Collision.SetActive(IsAlive);
            if (Visual != null) Visual.SetActive(IsAlive);
            if (MapVisual != null) MapVisual.SetActive(IsAlive);
            if (AIController != null) AIController.gameObject.SetActive(IsAlive);

            if (!IsAlive)
            {
                NavMeshAgent.isStopped = true;

                if (IsSelected)
                {
                    OnActorDeselected();
                }

                // An NPC's heart rate is zeroed and the zero is sent through its heart-rate
                // handler so its listeners see it too.
                NPC npc = AIController as NPC;
                if (npc)
                {
                    npc.heartRate = 0;
                    npc.hrHandler(npc, HeartRateEventArgs.HeartRateUpdate(0));
                }
            }
            else
            {
                NavMeshAgent.isStopped = false;
            }
        }


        /// <summary>
        /// Only a hit from the Xeno counts, and only while a current Alien exists that has not yet
        /// killed. An actor mounted in a hiding spot is spared, a dead actor is ignored, and a
        /// session that is not in progress only adds a log line.
        /// </summary>
        public void TakeHit(ActorController from)
        {
            if (PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                Debug.Log(LogText.Gameplay(Character + " took hit from Xeno but play session was not in progress."));
            }

            if (from.Character == Characters.Xeno && Alien.current != null && !Alien.current.HasKilled)
            {
                if (Mounter.currentMountable != null)
                {
                    if (Mounter.currentMountable.GetComponent<HidingSpot>())
                    {
                        Debug.Log("not killing " + this + " even though alie hit because is hiding in closet");
                        return;
                    }
                }


                if (IsAlive)
                {
                    Debug.Log(LogText.Gameplay(Character + " got hit by " + from.Character + " and died"));
                    Die();
                }
            }
        }

        /// <summary>
        /// Stops any current work, then raises ObjectiveChanged only if the objective reference
        /// differs. Finally it points the AI at the objective's location, or at null when there is
        /// no objective or it lacks a location.
        /// </summary>
        public void SetObjective(LevelObjective newObjective)
        {
            LevelObjective oldObjective = CurrentObjective;

            CurrentObjective = newObjective;

            if (TargetWorkable != null)
            {
                StopWorking();
            }

            CurrentObjective = newObjective;
            
            if (oldObjective != CurrentObjective && handler != null)
            {
                handler(this, ActorEventArgs.ObjectiveChanged(this));
            }
            
            if (CurrentObjective != null)
            {
                if (CurrentObjective.Location != null)
                {
                    Debug.Log(LogText.Gameplay("Setting target destination for " + Character + " to " + CurrentObjective.Location.name));
                    AIController.SetTargetLocation(newObjective.Location);
                }
                else
                {
                    Debug.Log(LogText.Gameplay("Given task is missing location!"), CurrentObjective);
                    AIController.SetTargetLocation(null);
                }
            }
            else
            {
                AIController.SetTargetLocation(null);
            }
        }

        /// <summary>
        /// Returns the first available objective in array order, or null with a log message when
        /// the list is empty or nothing is available.
        /// </summary>
        public LevelObjective FindAvailableObjective()
        {
            if (Objectives == null || Objectives.Length == 0)
            {
                Debug.LogWarning(LogText.Gameplay("No tasks found! please add tasks for " + Character +
                                                  " in priority order"), this);
                return null;
            }

            for (int i = 0; i < Objectives.Length; i++)
            {
                if (Objectives[i] == null)
                {
                    continue;
                }
                
                if (Objectives[i].State == LevelObjectiveState.Available)
                {
                    return Objectives[i];
                }
            }

            Debug.Log(LogText.Gameplay("No available tasks for " + Character));
            return null;
        }

        /// <summary>
        /// Called repeatedly while an NPC heads for a hiding spot. A null spot makes the actor hold
        /// its current position. Speed is the panic speed when the Alien can see the actor's
        /// position (with 22 as the range argument) or when the trip was not started by a command;
        /// otherwise it is the walking-to-hide speed. A mountable spot becomes the mount target,
        /// which FixedUpdate then steers toward; any other spot becomes the movement target.
        /// </summary>
        public void TryingToGetToHidingSpotTick(HidingSpot inHidingSpot, bool gotThoughBecauseAmandaCommand)
        {
            if (debugSuppressNavTargetUpdatingFromAI)
            {
                return;
            }

            if (inHidingSpot == null)
            {
                SetNavigationTarget(transform.position);
                Debug.Log(LogText.Gameplay(name + " null hidinspot given, staying still"));
                return;
            }
            
            // Uses the Alien type's static current instance, not this actor's Alien property.
            bool didAmandaSeeUsGettingToHide = global::Alien.current.CanYouSee(transform.position, 22f) || !gotThoughBecauseAmandaCommand;
                
            // The cast result is used without a null check, so this path expects an NPC
            // controller.
            NPC aiC = AIController as NPC;
            
            float moveSpeed = didAmandaSeeUsGettingToHide ? aiC.panicRunSpeed : aiC.walkingToHidingSpeed;
            
            SetNavigationSpeed(moveSpeed);

            if (inHidingSpot.mountable != null)
            {
                Mounter.targetMountable = inHidingSpot.mountable;
            }
            else
            {
                SetNavigationTarget(inHidingSpot.transform.position);
            }
        }

        /// <summary>
        /// A mountable spot counts once the actor is mounting or mounted on that exact mountable;
        /// any other spot counts within 0.5 units of its transform, height included.
        /// </summary>
        public bool IsInHidingSpot(HidingSpot inHidingSpot)
        {
            if (inHidingSpot.mountable != null)
            {
                return Mounter.targetMountable == inHidingSpot.mountable && (Mounter.currentMountingPhase == ActorMountingPhase.Mounted || Mounter.currentMountingPhase == ActorMountingPhase.Mounting);
            }
            else
            {
                return Vector3.Distance(transform.position, inHidingSpot.transform.position) < 0.5f;
            }
            
        }

        /// <summary>
        /// Starting the same task again does nothing. When switching tasks, the old task is told to
        /// stop before the new one is told to start.
        /// </summary>
        public void StartWorking(BaseTask workable)
        {
            if (workable == TargetWorkable)
            {
                return;
            }

            if (TargetWorkable != null)
            {
                StopWorking();
            }

            TargetWorkable = workable;
            workable.StartWorking(this);
        }

        /// <summary>
        /// Tells the task this actor has left before clearing the reference, and does nothing when
        /// no task is held.
        /// </summary>
        public void StopWorking()
        {
            if (TargetWorkable == null)
            {
                return;
            }
            
            TargetWorkable.StopWorking(this);

            TargetWorkable = null;
        }

        /// <summary>
        /// Only NPCs receive objectives; a null result from the search clears the current
        /// objective.
        /// </summary>
        public void AssignHighestPriorityObjectiveAvailable()
        {
            if (IsNPC)
            {
                SetObjective(FindAvailableObjective());
            }
        }

        /// <summary>
        /// Editor helper: adds the tester component and stops AI hiding updates from overriding the
        /// test targets.
        /// </summary>
        [ContextMenu("StartNavTargetTesting")]
        public void StartNavTargetTesting()
        {
            this.gameObject.AddComponent<NavigationTesterComponent>();
            this.debugSuppressNavTargetUpdatingFromAI = true;
        }
        
        [ContextMenu("DisAssociateWithMovementLUT")]
        public void DisAssociateWithMovementLUT()
        {
            if (this.ActorAnimation_root != null)
            {
                this.ActorAnimation_root.forwardsMovementVariableLUT = null;
            }
            else
            {
                Debug.LogError("Missing ActorAnimation_root", this);
            }
        }

        /// <summary>
        /// Registers a validator issue for each missing reference or reserved character value. For
        /// NPCs it scans the ActorControllers found in the scene and reports each one sharing this
        /// character, so validating both members of a duplicate pair reports it from both sides.
        /// </summary>
        public void AssertVariableDataIsValid()
        {
            if (Character == Characters.Unspecified)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("NPC with character = None selected, is this intentional?", this);
            }
            
            if (Character == Characters.NPC)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("NPC with character = NPC selected, this is reserved for other purposes please assing correct character.", this);
            }

            if (MapVisual == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Actor missing MapVisual, please fix reference or might cause odd behavior.", this);
            }

            if (Collision == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Actor missing Collision, please fix reference or might cause odd behavior.", this);
            }

            if (Visual == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Actor missing Visual, please fix reference or might cause odd behavior.", this);
            }

            if (IsNPC)
            {
                var actorControllers = GameObject.FindObjectsOfType<ActorController>();
                for (int i = 0; i < actorControllers.Length; i++)
                {
                    if (actorControllers[i] == this)
                    {
                        continue;
                    }

                    if (actorControllers[i].Character == this.Character)
                    {
                        ValidatorIssue.CreateAndRegisterValidatorIssue("Duplicate NPC found, this can cause problems with level logic!", this, actorControllers[i]);
                    }
                }
            }
        }
        
        public bool Highlighted { get; private set; }

        /// <summary>
        /// Always raises HighlightChanged, even when the value is unchanged.
        /// </summary>
        public void SetHighlight(bool value)
        {
            Highlighted = value;

            if (handler != null)
            {
                handler(this, ActorEventArgs.HighlightChanged(this));
            }
        }

        private Vector3 startPosition = Vector3.zero;
        private Quaternion startRotation = Quaternion.identity;

        /// <summary>
        /// Saves the pose that Teleport falls back to on NaN input and that OnReset restores.
        /// </summary>
        public void StoreStuffForRetry()
        {
            startPosition = transform.position;
            startRotation = transform.rotation;
        }

        public void SetInvisibleForXenoKill()
        {
            if (Visual != null)
            {
                Visual.SetActive(false);
            }
        }
        
        /// <summary>
        /// The alive change comes first so that observers of OnActorDied see IsAlive false; hiding
        /// the parts may happen later, through SettingAlive.
        /// </summary>
        [ContextMenu("Kill Actor")]
        public void Die()
        {
            SetAlive(false);

            if (IsSelected)
            {
                ActorTracker.DeselectActor();
            }

            if (handler != null)
            {
                handler(this, ActorEventArgs.OnActorDied(this));
            }
        }

        /// <summary>
        /// Editor context-menu counterpart of Die, which raises OnActorRevived after the state
        /// change.
        /// </summary>
        [ContextMenu("Revive Actor")]
        void Revive()
        {
            SetAlive(true);

            if (handler != null)
            {
                handler(this, ActorEventArgs.OnActorRevived(this));
            }
        }

        /// <summary>
        /// Puts the hide command into its grey state and starts a watchdog that clears it if
        /// nothing else does, then passes the command to an NPC controller if there is one.
        /// </summary>
        public void GiveHideCommand()
        {
            Debug.Log(LogText.Gameplay("Hide command given"));
            this.hideCommandGreySolved = false;
            StartCoroutine(CheckHideCommandGreySolvedDoesntGetStuck());
            NPC npc = AIController as NPC;

            if (npc != null)
            {
                npc.ReceiveHideCommand();
            }
        }

        /// <summary>
        /// Checks every frame; if the grey state lasts more than 10 seconds of scaled time, it is
        /// cleared and logged.
        /// </summary>
        IEnumerator CheckHideCommandGreySolvedDoesntGetStuck()
        {
            float startTime = Time.time;
            while (true)
            {
                if (this.hideCommandGreySolved)
                {
                    break;
                }

                float taken = Time.time - startTime;
                if (taken > 10f)
                {
                    DrarenixImportantLog.Log("HIDE COMMAND GREY STATE GOT STUCK - REPORT THIS CONDITION");
                    this.hideCommandGreySolved = true;
                    break;
                }
                yield return null;
            }
        }

        public void GiveRunCommand()
        {
            Debug.Log(LogText.Gameplay("Run command given"));
            NPC npc = AIController as NPC;
            if (npc != null)
            {
                npc.ReceiveRunCommand();
            }
        }

        public void GiveStopGoCommand()
        {
            Debug.Log(LogText.Gameplay("Stop/Go command given"));
            NPC npc = AIController as NPC;
            if (npc != null)
            {
                npc.ReceiveStopGoCommand();
            }
        }

        /// <summary>
        /// A position with any NaN part is replaced by the stored start position. Setting the
        /// movement target and the AI's move target to the new point stops FixedUpdate from walking
        /// the actor back. Any mount target is dropped and any current mount is left instantly
        /// before the transform is moved.
        /// </summary>
        public void Teleport(Vector3 position)
        {
            bool containsNAN = float.IsNaN(position.x) || float.IsNaN(position.y) || float.IsNaN(position.z);

            if (containsNAN)
            {
                Debug.LogError(LogText.SystemError("Given position contains NAN values"));
                position = startPosition;
            }

            if (NavMeshAgent != null)
            {
                NavMeshAgent.Warp(position);
                SetNavigationTarget(position);
                AIController.MoveTo(position);
            }

            if (Mounter != null)
            {
                if (Mounter.targetMountable != null)
                {
                    Debug.Log(LogText.Gameplay("Teleporting.. setting target mountable to null"));
                    Mounter.targetMountable = null;
                }

                if (Mounter.currentMountable != null)
                {
                    Debug.Log(LogText.Gameplay("Teleporting.. setting target mountable to null"));
                    Mounter.InstantUnmount();
                }
            }

            transform.position = position;
            Debug.Log(LogText.Gameplay("Teleported " + Character + " to point " + position));
        }

        /// <summary>
        /// Order matters: work stops and the mount is released before the teleport, so neither
        /// drags the actor. The objective is reassigned after the move, and the AI controller is
        /// reset before observers get ResetApply.
        /// </summary>
        public void OnReset()
        {
            if (TargetWorkable != null)
            {
                StopWorking();
            }

            if (Mounter != null)
            {
                Mounter.InstantUnmount();
            }
            
            if (IsSelected)
            {
                ActorTracker.DeselectActor();
            }

            hideCommandGreySolved = true;
            this.overridePanicRunToDir = Vector3.zero;
            Teleport(startPosition);
            transform.rotation = startRotation;
            AssignHighestPriorityObjectiveAvailable();
            AIController.OnReset();
            
            if (handler != null)
            {
                handler(this, ActorEventArgs.ResetApply(this));
            }
        }

        /// <summary>
        /// Clears work and mounts first, then restores the life, availability and command flags
        /// without a highlight, then the position and rotation, then the AI state. Both branches
        /// teleport to the saved position.
        /// </summary>
        public virtual void ApplySavedData(ActorData data)
        {
            if (TargetWorkable != null)
            {
                StopWorking();
            }

            if (Mounter != null)
            {
                Mounter.InstantUnmount();
            }
            
            SetAlive(data.Alive);
            SetAvailable(data.Available, false);

            SetHideAvailable(data.HideCommand);
            SetHurryUpAvailable(data.HurryCommand);
            SetStopGoAvailable(data.StopGoCommand);
            SetDrawInstructionsAvailable(data.DirectionsCommand);

            if (IsSelected)
            {
                ActorTracker.DeselectActor();
            }

            Debug.Log("ApplySavedData ActorData: gonna set " + data.Character + " position to " + data.Position);
            
            if (IsNPC)
            {
                Teleport(data.Position);
            }
            else
            {
                Teleport(data.Position);
            }
            
            transform.rotation = Quaternion.Euler(data.Rotation);
            AIController.ApplySavedData(data);
            
            // Records the restored position as the final destination, so HasReachedTarget and the
            // cached-path checks measure from the restored spot instead of the old target.
            this.SetFinalNavAgentDestination(this.transform.position);
            
            AssignHighestPriorityObjectiveAvailable();
            
            if (handler != null)
            {
                handler(this, ActorEventArgs.SaveDataApply(this));
            }
        }

        /// <summary>
        /// Reports the selection to PlayerEvents before notifying this actor's observers.
        /// </summary>
        public void OnActorSelected()
        {
            PlayerEvents.SelectedNPC(this);
            
            if (handler != null)
            {
                handler(this, ActorEventArgs.ActorSelected(this));
            }
        }

        public void OnActorDeselected()
        {
            if (handler != null)
            {
                handler(this, ActorEventArgs.ActorDeselected(this));
            }
        }

        /// <summary>
        /// Only living, available NPCs that are not already selected get through to the tracker.
        /// </summary>
        public void SelectActor()
        {
            if (!IsAlive || !Available) return;
            if (!IsSelected)
            {
                if (IsNPC)
                {
                    ActorTracker.SelectActor(this);
                }
            }
        }
        

        public void StartDrawingPath()
        {
            if (handler != null)
            {
                handler(this, ActorEventArgs.StartPathDraw(this));
            }
        }

        /// <summary>
        /// A touch on an unselected actor tries to select it; SelectActor applies the alive,
        /// available and NPC checks.
        /// </summary>
        public override void OnTouchBegin(TouchTracker touch)
        {
            base.OnTouchBegin(touch);
            if (!IsSelected)
            {
                SelectActor();
            }
        }

        /// <summary>
        /// EndPathDraw is held back while the most recent hiding thought reports being in the
        /// hiding spot. The instruction count is reported whenever it is positive, whatever
        /// happened to the event.
        /// </summary>
        public void EndDrawingPath()
        {
            bool inHidingSpot = NPC.NpcContext.recentHidingThought != null && NPC.NpcContext.recentHidingThought.InTheHidingSpot;
            
            if (!inHidingSpot && handler != null)
            {
                handler(this, ActorEventArgs.EndPathDraw(this));
            }

            if (AIController.Instructions.Count > 0)
            {
                PlayerEvents.GaveInstructions(this, AIController.Instructions.Count);
            }
        }

        /// <summary>
        /// Removing before adding keeps each observer subscribed once even if Attach is called
        /// twice. The Attach event goes only to the new observer, not to all subscribers.
        /// </summary>
        public void Attach(IObserver<ActorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;

            observer.HandleEvent(this, ActorEventArgs.Attach());
        }

        public void Detach(IObserver<ActorEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        /// <summary>
        /// Ignored outside an in-progress session. With an objective, a state change of that same
        /// objective triggers a new pick; without one, any objective becoming Available triggers a
        /// pick.
        /// </summary>
        public void HandleEvent(object sender, LevelObjectiveEventArgs args)
        {
            if (PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }
            
            if (CurrentObjective != null)
            {
                if (CurrentObjective == args.Objective && args.Event ==
                    LevelObjectiveEventArgs.EventType.StateChanged)
                {
                    AssignHighestPriorityObjectiveAvailable();
                }
            }
            else
            {
                if (args.Event == LevelObjectiveEventArgs.EventType.StateChanged)
                {
                    if (args.ObjectiveState == LevelObjectiveState.Available)
                    {
                        AssignHighestPriorityObjectiveAvailable();
                    }
                }
            }
        }

        /// <summary>
        /// Null when the AI controller is not an NPC.
        /// </summary>
        public NPC NPC
        {
            get { return AIController as NPC; }
        }

        /// <summary>
        /// Null when the AI controller is not an Alien.
        /// </summary>
        public Alien Alien
        {
            get { return AIController as Alien; }
        }

        /// <summary>
        /// All four commands start available; the setters and ApplySavedData change them.
        /// </summary>
        private bool _hideCommandAvailable = true;
        private bool _stopGoCommandAvailable = true;
        private bool _hurryCommandAvailable = true;
        private bool _drawInstructionsAvailable = true;
        public float timestampLastCausedUnHideBecauseDrawing = -100;
    }
}
