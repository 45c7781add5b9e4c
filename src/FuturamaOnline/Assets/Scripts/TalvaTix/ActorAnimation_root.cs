/*
 * Drives an actor's Animator from its NavMeshAgent on each physics step, then feeds the
 * animation's root motion back into the agent. FixedUpdate reads the agent's desired velocity and
 * turns it into speed, direction and angular-speed parameters. It shapes them by turn angle,
 * nearness to the goal, recent overshoot, an end-of-path slide, a curve lookup and a snap out of a
 * speed band, and it may also rotate the actor in code. OnAnimatorMove then turns the animator's
 * root motion into agent velocity and sets the root rotation, unless an overrider has taken over
 * that step. movementToggledMode picks whether the animator or the agent moves the actor, and
 * Initialize must have set ActorController before any of this does work.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static MendelTools;
using UnityEngine.EventSystems;
using UnityEngine.AI;


namespace TalvaTix
{ 

	public class ActorAnimation_root : ExtendedBehavior, IValidatable
	{
		public bool UseNavMeshAgentSpeed = false;
		/// <summary>
		/// Name of the animator integer parameter that selects the per-character branch;
		/// SetAnimatorIntFromCharType writes 0 to 3, or 100 when reference variants are forced.
		/// </summary>
		public const string CHAR_BRANCH_ANIMATOR_MODIFIER_NAME = "char_0yu_1th_2sait_3stud";
		public bool simpleRotation = false;
		/// <summary>
		/// Set when Initialize runs while the component is inactive, so that Start can finish
		/// initialization later.
		/// </summary>
		private bool doInitIfToggledOn = false;
		/// <summary>
		/// Optional; when assigned, its curve maps metres per second onto the Speed parameter, and
		/// its recorded human scale is used by the human-scale compensation modes.
		/// </summary>
		public ActorMovementSpeedToAnimVariableLookUpTable forwardsMovementVariableLUT;
		[System.NonSerialized]
		public float deltaDirectionFromWanted = 0.0f;
		[System.NonSerialized]
		public float origDeltaDirectionFromWanted = 0.0f;
		[System.NonSerialized]
		public float wantedAngularSpeed = 0.0f;
		/// <summary>
		/// Values below are recomputed each FixedUpdate and are exposed only for inspection.
		/// </summary>
		[HeaderAttribute("debug, readonly")]
		public float antiDot;
		public float remainDist;
		public float forwardReducerClosenessMod;
		public float forwardReducer;
		public float hyperRemainder;
		public Vector3 smoothedWantedWorldDir;
		/// <summary>
		/// SmoothDamp velocity state for smoothedWantedWorldDir; it must persist between steps or
		/// the smoothing restarts every frame.
		/// </summary>
		private Vector3 aVel;
		/// <summary>
		/// Rises while the distance to the steering target grows, falls by one per second, and is
		/// clamped to 0..1.5 at the end of each FixedUpdate.
		/// </summary>
		public float recentOvershootingProbabilityVal = 0;
		/// <summary>
		/// Divisor turning an angle into an angular speed: 45 degrees / 0.2 = 225 degrees per
		/// second.
		/// </summary>
		public float m_DirectionResponseTime = 0.2f;
		public float speedVar = 0;
		public float rawSpeedVar = 0;
		public bool isTryingToGoFastVar;
		private int m_SpeedId = Animator.StringToHash("Speed");
		private int m_FinalSpeedId = Animator.StringToHash("RawSpeed");
		private int m_AgularSpeedId = Animator.StringToHash("AngularSpeed");
		private int m_DirectionId = Animator.StringToHash("Direction");
		private int m_RawDirectionId = Animator.StringToHash("RawDirection");
		private int m_Scaredness0or1Id = Animator.StringToHash("Scaredness0or1");
		private int isTryingToGoFastId = Animator.StringToHash("IsTryingToGoFast");
        /// <summary>
        /// Static, so one mode applies to every actor at once.
        /// </summary>
        public static HumanScaleConmpensatingMode humanscaleCompensatingMode = HumanScaleConmpensatingMode.None;
		public ActorMovementDriverMode movementToggledMode = ActorMovementDriverMode.RootMotionAnimated;
		/// <summary>
		/// Starts as an invalid value so that the first AnimationModeCheck always differs and
		/// applies the current mode.
		/// </summary>
		private ActorMovementDriverMode lastMovementToggledMode = (ActorMovementDriverMode)(-1);
		public bool enableXenoRacingBrains = true;
		public bool xenoIsGonnaMissCorner;
		public bool xenoIsGonnaRunToAWall;
		private float headTurningCooldownLeft = 0;
		public bool debugOverrideActorIsScared = false;
		public bool debugOverrideActorIsScaredValue;
		public bool doDebugBadBlendArea = false;
		/// <summary>
		/// Large start value so the first comparison never counts as moving away from the steering
		/// target.
		/// </summary>
		public float lastdistRemainingToSteeringTarget = 99999;
		/// <summary>
		/// Far in the past so the 3 second overshoot clamp is inactive at start.
		/// </summary>
		public float timeLastPossiblyOvershot = -1000;
		private List<Camera> prevcams;
		public GameObject toggledDebugCam;
		[Space()]
		public AirDuctAnimatedClimber ductClimber;
		private IOnAnimatorMoveOverrider currentOnAnimatorMoveOverrider;
		///////
		private void Start()
		{
			// Completes an Initialize call that was deferred because the component was inactive at
			// the time.
			if (doInitIfToggledOn)
			{
				InitializeIfNotInitialized(this);
			}
			if (Application.isEditor)
			{
				DrarenixGenericDebugButton.allowTogglAnimModeAndThirdPerson = true;
			}
		}

		public override void Initialize()
		{
			// Defers until Start; without this the component lookups and agent setup would run on
			// an inactive object.
			if (isActiveAndEnabled == false)
			{
				doInitIfToggledOn = true;
				return;
			}
			ActorController = FetchComponentInParent<ActorController>();
			Animator = FetchComponent<Animator>();
			Initialized = true;
			PrevPosition = ActorController.transform.position;
			// Rotation is set by code or by root motion, so the agent must not turn the transform
			// itself.
			ActorController.NavMeshAgent.updateRotation = false;

            DoAnimatorInitThingIfHuman();
        }

		private void OnEnable()
		{
			// Each re-enable after initialization reapplies the character branch integer and
			// restarts the animator at initFromState.
			if (Initialized)
			{
				DoAnimatorInitThingIfHuman();
			}
		}



        /// <summary>
        /// Returns 0 for any character not listed, including Xeno.
        /// </summary>
        public static int GetAnimCharIntFromCharType(Characters inCharType) {
            int useCharIndex = 0;
            if (inCharType == Characters.Yutani) {
                useCharIndex = 0;
            }
            if (inCharType == Characters.Thorncroft) {
                useCharIndex = 1;
            }
            if (inCharType == Characters.Saito) {
                useCharIndex = 2;
            }
            if (inCharType == Characters.Studwick) {
                useCharIndex = 3;
            }
            return useCharIndex;
        }


		private void DoAnimatorInitThingIfHuman()
		{
			// Xeno never gets the branch integer, so animatorCharIntSetTo stays -1 for it.
			if (ActorController.Character != Characters.Xeno)
			{
				SetAnimatorIntFromCharType(ActorController.Character);
			} 
		}
		public int animatorCharIntSetTo = -1;
		public void SetAnimatorIntFromCharType(Characters inCharType)
		{
			animatorCharIntSetTo = GetAnimCharIntFromCharType(inCharType);
			// The debug flag overrides the per-character value with 100, which selects the
			// reference blend state in GetNormalMoveStateName.
			if (TalvaTix.Utilities.DebugConsole.alwaysSetAnimsToReferenceVariants) {
				animatorCharIntSetTo = 100;
			}
			Animator.SetInteger(CHAR_BRANCH_ANIMATOR_MODIFIER_NAME, animatorCharIntSetTo);
			Animator.Play("initFromState");
		}
		private void FixedUpdate()
		{
			// Nothing runs until the parent controller exists and is initialized.
			if (ActorController == null|| ActorController.Initialized == false)
			{
				return;
			}
			Alien alien = ActorController.AIController as Alien;
			AnimationModeCheck();
			// Speed is the agent's configured speed rather than its current velocity, and it is
			// zeroed only when the desired velocity is almost zero.
			if(ActorController.NavMeshAgent.desiredVelocity.magnitude < 0.05f){
				rawSpeedVar = 0;
			} else {
				rawSpeedVar = ActorController.NavMeshAgent.speed;
			}
			// Raw direction uses the unsmoothed desired velocity; the second angle uses a
			// direction smoothed over 0.25 s, scaled back by the desired speed.
			speedVar = rawSpeedVar;
			//original delta direction
			Vector3 orDes = ActorController.NavMeshAgent.desiredVelocity;
			Vector3 orLocalDes = Quaternion.Inverse(ActorController.transform.rotation) * orDes;
			origDeltaDirectionFromWanted = Mathf.Atan2(orLocalDes.x, orLocalDes.z) * 180.0f / 3.1415927f;
			//second delta direction
			smoothedWantedWorldDir = Vector3.SmoothDamp(smoothedWantedWorldDir, ActorController.NavMeshAgent.desiredVelocity.normalized, ref aVel, 0.25f);
			Vector3 localDes = Quaternion.Inverse(ActorController.transform.rotation) * smoothedWantedWorldDir * ActorController.NavMeshAgent.desiredVelocity.magnitude;
			deltaDirectionFromWanted = Mathf.Atan2(localDes.x, localDes.z) * 180 / 3.14159f;

			wantedAngularSpeed = deltaDirectionFromWanted / m_DirectionResponseTime;
			AnimatorStateInfo stateInfo = Animator.GetCurrentAnimatorStateInfo(0);
			// Plank states and TurnInPlace need the direction parameters held, and Xeno uses
			// shorter speed damping, none at all in Idle.
			bool isInPlankOrCollision = stateInfo.IsName("PlankRight") || stateInfo.IsName("PlankLeft") || stateInfo.IsName("PlankRightRun") || stateInfo.IsName("PlankLeftRun");
			bool animShouldWorkWithLessDampingTime = isInPlankOrCollision || stateInfo.IsName("TurnInPlace");
			bool isInIdle = stateInfo.IsName("Idle");
			bool isInTransition = Animator.IsInTransition(0);
			float animatorDampTime = 0.35f;
			if (ActorController.Character == Characters.Xeno)
			{
				animatorDampTime = isInIdle ? 0 : 0.1f;
			}
			// A huge damp time makes SetFloat barely move the direction parameters, which in
			// effect freezes them during plank, turn-in-place states and transitions.
			float whenLocalAgentRotationAffectsActorAirintPosition = (animShouldWorkWithLessDampingTime || isInTransition ) ? 1000000: 0;
			// Worked example, assuming forward and smoothed direction are both 60 degrees off:
			// antiDot = 0.5; with 6 m remaining, closeness = InverseLerp(3,0,6) = 0, so no
			// closeness term; hyperRemainder = (60-45)/45 = 0.33; human speed is multiplied by
			// 0.67.
			antiDot = 1 - Vector3.Dot(transform.forward, ActorController.NavMeshAgent.desiredVelocity.normalized );
			remainDist = ActorController.NavMeshAgent.remainingDistance;
			forwardReducerClosenessMod = Mathf.InverseLerp(3f, 0, remainDist);
			forwardReducer = antiDot * 3f * forwardReducerClosenessMod;
			hyperRemainder = (Mathf.Abs(deltaDirectionFromWanted) - 45f);
			hyperRemainder /= 45f;
			hyperRemainder = Mathf.Clamp01(hyperRemainder);
			forwardReducer += hyperRemainder;
			if( ActorController.Character != Characters.Xeno)
			{
				speedVar *= (1f - forwardReducer);
			}

			// Distance to the steering target growing between steps suggests overshoot. With a
			// fixed step of 0.02 s the value gains a net 0.04 per growing step and passes 1 on the
			// 25th consecutive one, starting a 3 second window where speed is capped at remaining
			// distance plus 1.
			float distRemaining = Vector3.Distance(ActorController.transform.position, ActorController.NavMeshAgent.steeringTarget);
			if( lastdistRemainingToSteeringTarget < distRemaining ){
				recentOvershootingProbabilityVal += Time.deltaTime*3f;
				if(recentOvershootingProbabilityVal > 1f){
					timeLastPossiblyOvershot = Time.time;
				}
			}
			if(Time.time - timeLastPossiblyOvershot < 3f){
				speedVar = Mathf.Clamp(speedVar, 0, distRemaining + 1f);
			} 
			// The desired velocity in local space, divided by agent speed; the end slide below
			// only applies when this points more sideways than forward, or backwards.
			Vector3 localDesiration = transform.InverseTransformDirection(ActorController.NavMeshAgent.desiredVelocity / ActorController.NavMeshAgent.speed);
			bool XISBIGGER = Mathf.Abs(localDesiration.x) > Mathf.Abs(localDesiration.z);
			bool ZNEGATIVE = localDesiration.z < 0;

			// Xeno gets a doubled slide radius, 1 m instead of 0.5 m.
			float xenoSlowDownAreaMod = ActorController.Character == Characters.Xeno ? 2f : 1f;
			float distToFinalTarg = -1f;
			Vector3 actualTargetDest = ActorController.NavMeshAgent.destination;
			if(ActorController.Character == Characters.Xeno){

				bool willGoThroughHole = false;
				bool widthofHoleBelow2ish = false;

				if(ActorController.NavMeshAgent.hasPath){

					// Corners are written into the shared 100-entry buffer without allocating;
					// index 0 is the current position, so index 1 is the next corner.
					int cornersComputed = ActorController.NavMeshAgent.path.GetCornersNonAlloc(cornsArr);
					if(cornersComputed > 1){

						Vector3 nextCorner = cornsArr[1];
						distToFinalTarg = Vector3.Distance( transform.position, nextCorner);
						DrarenixMendelUtils.ShowNicePointeryThingWithLinesAt(nextCorner, 1f);
						OffMeshLinkData overLink = ActorController.NavMeshAgent.nextOffMeshLinkData;
						// If the next off-mesh link starts within about 0.32 m of the next corner
						// (squared distance 0.1), that corner replaces the destination for the
						// slide test.
						if( overLink.valid){
							
							bool doPlace = ((overLink.startPos - nextCorner).sqrMagnitude < 0.1f);
							if(doPlace)
							{
								actualTargetDest = nextCorner;
							}
						}

						willGoThroughHole = cornsArr[1].y < 0.1f;
					}
					if(cornersComputed > 2){
						widthofHoleBelow2ish = cornsArr[2].y < 0.1f;
					}
					if(enableXenoRacingBrains){
						//version one: Cheese out and cut corners when at top:
						xenoIsGonnaMissCorner = true;
						// isTryingToGoFastVar is read here before it is recomputed below, so this
						// uses the previous step's value.
						if(isTryingToGoFastVar == false){
							xenoIsGonnaMissCorner = false;
						}
						// The flag stays true only within 2 m of the next corner while the
						// corner-to-actor dot is at most 0.9.
						if(cornersComputed > 1){
							Vector3 vectorFromCorner =  transform.position - cornsArr[1];
							float distFromCorner = vectorFromCorner.magnitude;
							float antiCornerDot = Vector3.Dot(transform.forward , vectorFromCorner.normalized);
							bool isFacingThePointyEnough = antiCornerDot > 0.9f;
							if(distFromCorner > 2f || isFacingThePointyEnough){
								xenoIsGonnaMissCorner = false;
							} 
						}
						//version two: ammend when Xeno is gonna run into wall
						xenoIsGonnaRunToAWall = false;
						Vector3 checkDir = transform.forward;
						Vector3 width2away = transform.position + checkDir*2.5f;
						NavMeshHit wallHit;
						// Casts 2.5 m ahead on the navmesh. At a hit distance of 1 the allowed
						// angle is 20; a head-on wall has a normal-to-forward angle near 180,
						// giving a difference of 160, which exceeds 120 and flags the wall run.
						bool hitSomethingAt2 = DrarenixMendelUtils.WrappedNavMeshRayCast( transform.position, width2away, out wallHit, -1, true);
						if(hitSomethingAt2){
							float angstart = 20;
							float anglethreshold = wallHit.distance * angstart;
							float hitAngle = Vector3.Angle(wallHit.normal, transform.forward);
							float diff = hitAngle - anglethreshold;
							if(diff < 0){
								diff = 0;
							}
							bool diffthreshold = diff > 120;
							if(diffthreshold){
								xenoIsGonnaRunToAWall = true;
							}

							DrarenixMendelUtils.DrawLineSparkles(wallHit.position, 0.25f, 3f);
                        }


					}

				}

			}

			// Near the target while the desired direction is sideways or backwards, the actor is
			// slid straight to the destination and speed and turning are zeroed, and any plank
			// state is cut to Idle.
			bool shouldSlowDownThirdAttempt = (XISBIGGER || ZNEGATIVE) && Vector3.Distance(ActorController.transform.position, actualTargetDest) < 0.5f * xenoSlowDownAreaMod;
			if(shouldSlowDownThirdAttempt){
				if(isInPlankOrCollision){
					Animator.CrossFade("Idle", 0.1f);
				}
				ActorController.transform.position = Vector3.MoveTowards(ActorController.transform.position, ActorController.NavMeshAgent.destination, Time.deltaTime*GlobalGameSettings.navigationEndSlideSpeed);
				speedVar = 0;
				deltaDirectionFromWanted = 0;
				wantedAngularSpeed = 0;

			}


			// The curve converts the shaped speed into the animator's speed units; with
			// MultiplyAnimVariable, a recorded scale of 1.0 against a humanScale of 0.9 multiplies
			// it by about 1.11.
			if(forwardsMovementVariableLUT != null) {
				speedVar = forwardsMovementVariableLUT.metersPerSecondToForwardMovementVarCurve.Evaluate(speedVar);
                if (humanscaleCompensatingMode == HumanScaleConmpensatingMode.MultiplyAnimVariable) {
                    speedVar *= (forwardsMovementVariableLUT.humanoidHumanScaleRecordedAt / Animator.humanScale) ;
                }
			}

			bool isMovingRealFast = IsInNormalMove;
			// Angular speed is damped only in normal movement, which always holds for Xeno.
			float wantedAngularDynamp = 0.25f;
			if( isMovingRealFast == false)
			{
				wantedAngularDynamp = 0;
			}
			// A raw speed of 2 or more, or an ongoing kill interaction, counts as trying to go
			// fast.
			isTryingToGoFastVar = rawSpeedVar >= 2f;
			if(ActorController.currentKillinInteractionKillingIn!=null){
				isTryingToGoFastVar = true;
			}
			if( ActorController.Character != Characters.Xeno)
			{
				// Human-only parameters: scaredness, blend-band snapping of both speeds, and
				// random head turns.
				SetScarednessAnimatorVar();
				speedVar =   GetSpeedModOutOfBadBlendArea(speedVar, false);
				rawSpeedVar = GetSpeedModOutOfBadBlendArea(rawSpeedVar,true);
				TurnHeadPulseCheck();
			}
			else if (transform.position.y > 2f && distToFinalTarg < 2f)
			{
				// For a Xeno above y 2, speed is capped at 2 when the next corner is closer than 2
				// m; with fewer than two corners the distance stays -1 and the cap also applies.
				speedVar = Mathf.Clamp(speedVar, 0, 2f);
			}
			Animator.SetFloat(m_SpeedId, speedVar, animatorDampTime ,Time.deltaTime);
			Animator.SetFloat(m_FinalSpeedId, rawSpeedVar, 0, Time.deltaTime);
			Animator.SetBool(isTryingToGoFastId , isTryingToGoFastVar);	
			{
				Animator.SetFloat(m_DirectionId, deltaDirectionFromWanted, whenLocalAgentRotationAffectsActorAirintPosition, Time.deltaTime);
				if(ActorController.Character == Characters.Xeno){

					// Xeno's angular speed parameter is scaled down: 225 times 0.01 gives 2.25.
					wantedAngularSpeed = wantedAngularSpeed * alienSpecialAngSpeedMod;
				}
				Animator.SetFloat(m_RawDirectionId, origDeltaDirectionFromWanted, whenLocalAgentRotationAffectsActorAirintPosition, Time.deltaTime);
				Animator.SetFloat(m_AgularSpeedId, wantedAngularSpeed, wantedAngularDynamp, Time.deltaTime);
			}


			if (ShouldDoCodeRot == true) {
				if(ActorController.NavMeshAgent.desiredVelocity.magnitude > 0.1f){
					
					
					Quaternion wantedRotation = Quaternion.LookRotation(ActorController.NavMeshAgent.desiredVelocity.normalized , Vector3.up );
					// Rotation rate in degrees per second: speed 0 gives 180, speed 2 gives 270,
					// speed 3 or more gives 360; speeds between 0.1 and 1.8 override this with 70,
					// or 160 above 1.
					float speedvarrotsens = Mathf.InverseLerp (1f, 3f, speedVar);
					float codebaseangspeed = Mathf.Lerp(180, 360, speedvarrotsens);

					if(speedVar > 0.1f && speedVar < 1.8f){
						codebaseangspeed = 70;

                        if (speedVar > 1f) {
                            codebaseangspeed = 160;
                        }
					}

					// A hiding thought from under a second ago makes the turn nearly instant.
					if(ActorController.NPC != null && ActorController.NPC.NpcContext.recentHidingThought != null && ActorController.NPC.NpcContext.recentHidingThought.TimeSinceGotThought < 1f){
						codebaseangspeed = 1000;
					}
					ActorController.transform.rotation = Quaternion.RotateTowards(transform.rotation, wantedRotation, Time.deltaTime * codebaseangspeed);
				}
			}

			// Stored for the next step's overshoot comparison; the decay and clamp run after the
			// increase above, so a step needs a net rise to build up.
			lastdistRemainingToSteeringTarget = distRemaining;
			recentOvershootingProbabilityVal -= Time.deltaTime*1f;
			recentOvershootingProbabilityVal = Mathf.Clamp(recentOvershootingProbabilityVal, 0, 1.5f);
		}

		private void TurnHeadPulseCheck()
		{
			// Only below speed 2.5 does the cooldown count down; when it drops below zero, a new
			// random cooldown of 0 to 3 s is drawn and a left or right pulse of -1 or 1 is sent.
			if (speedVar < 2.5f)
			{
				headTurningCooldownLeft -= Time.deltaTime;
				if (headTurningCooldownLeft < 0)
				{
					headTurningCooldownLeft = UnityEngine.Random.value * 3f;
					bool turnRight = UnityEngine.Random.value > 0.5f;
					int pulseValue = turnRight ? 1 : -1;
					Animator.SetInteger("turnHeadPulse", pulseValue);
					StartCoroutine(ResetHeadTurnSoon());
				}
			}
		}

		private IEnumerator ResetHeadTurnSoon()
		{
			// Clears the pulse half a second later so the animator sees it as a short trigger.
			yield return new WaitForSeconds(0.5f);
			Animator.SetInteger("turnHeadPulse", 0);
		}

		private float GetSpeedModOutOfBadBlendArea(float inSpeedVar, bool debugIsRawSpeed)
		{
			// Speeds inside the open band 1.95..2.99 snap to the nearer edge: 2.3 becomes 1.95,
			// 2.6 becomes 2.99, and an exact tie goes to 2.99.
			float badAreaStart = 1.95f;
			float badAreaEnd = 2.99f;
			if (inSpeedVar > badAreaStart && inSpeedVar < badAreaEnd)
			{
				float distToStart = Mathf.Abs(badAreaStart - inSpeedVar);
				float distToEnd = Mathf.Abs(badAreaEnd - inSpeedVar);
				float outSpeedVar;
				if (distToStart < distToEnd)
				{
					outSpeedVar = badAreaStart;
				}
				else
				{
					outSpeedVar = badAreaEnd;
				}
				if (doDebugBadBlendArea)
				{
					UnityEngine.Debug.Log(ActorController.name + " GetSpeedModOutOfBadBlendArea: put " + (debugIsRawSpeed ? "rawSpeed" : "speed") + " " + inSpeedVar + " to " + outSpeedVar);
				}
				return outSpeedVar;
			}
			return inSpeedVar;
		}

        /// <summary>
        /// Any value other than 0 to 3 or 100, including the initial -1, reaches the throw.
        /// </summary>
        public string GetNormalMoveStateName() {
            if(animatorCharIntSetTo == 0){
                return "finalBlends_yutani";
            } 
            if(animatorCharIntSetTo == 1){
                return "finalBlends_thorncroft";
            }
            if(animatorCharIntSetTo == 2){
                return "finalBlends_saito";

            }
            if(animatorCharIntSetTo == 3){
                return "finalBlends_studwick";

            }
            if(animatorCharIntSetTo == 100){
                return "betterBlends_reference";

            }
            throw new Exception("cannot happen");
        }

        private bool ShouldDoCodeRot {
			get {
				// A call to KeepCodeRotationOnSpecialCasePulse forces code rotation for 0.15 s, so
				// callers must repeat it to keep rotation on.
				float timediff = Time.time - timeLastHadCodeRotSpecialCasePulse;
				if( timediff < 0.15f )
				{
					return true;
				}
				if( ActorController.Character != Characters.Xeno)
				{
					// Humans rotate in code only with simpleRotation set, while in normal movement
					// or Idle, and never during any mounting phase.
					bool doCodeRot = simpleRotation;
					AnimatorStateInfo stateInfo = Animator.GetCurrentAnimatorStateInfo(0);
					bool isInIdle = stateInfo.IsName("Idle");
					if(IsInNormalMove == false && isInIdle == false){
						doCodeRot = false;
					}
					if( ActorController.Character != Characters.Xeno)
					{
						if(ActorController.Mounter.currentMountingPhase ==ActorMountingPhase.Mounting ){
							return false;
						}

						if(ActorController.Mounter.currentMountingPhase ==ActorMountingPhase.Mounted ){
							return false;
						}
						if(ActorController.Mounter.currentMountingPhase ==ActorMountingPhase.UnMounting ){
							return false;
						}
					}
					return doCodeRot;
				} else {
					// Xeno rotates in code above y 2 when no overrider is active, while closing
					// within 3 m in a catch phase, or when the wall check has fired.
					if(enableXenoRacingBrains == false){
						return false;
					}
					if( transform.position.y > 2f && currentOnAnimatorMoveOverrider == null)
					{
						return true;
					}
					if( ActorController.currentKillinInteractionKillingIn != null && ActorController.currentKillinInteractionKillingIn.isInTryingToCatchPhase && ActorController.currentKillinInteractionKillingIn.tryingToKillLastDistToVictim < 3f){
						return true;
					}
					return xenoIsGonnaRunToAWall;
				}

			}
		}

		private bool IsInNormalMove {
			get {
				if (ActorController.Character == Characters.Xeno) {
					return true;
				}
				// A pending transition into a plank state already counts as leaving normal
				// movement.
				AnimatorStateInfo nextState = Animator.GetNextAnimatorStateInfo(0);

				if (
					nextState.IsName("PlankRight") ||
					nextState.IsName("PlankLeft") ||
					nextState.IsName("PlankRightRun") ||
					nextState.IsName("PlankLeftRun")
				)
				{
					return false;
				}

                AnimatorStateInfo stateInfo = Animator.GetCurrentAnimatorStateInfo(0);
                string targetnormalmoveStateName = GetNormalMoveStateName();
                bool isInMove = stateInfo.IsName(targetnormalmoveStateName);
                return isInMove;
			}
		}

		private bool ActorShouldActScaredWithAnimations {
			get {
				// The per-actor debug override wins over the global override, and without either
				// the actor acts scared.
				if (debugOverrideActorIsScared) {
					return debugOverrideActorIsScaredValue;
				}
				if (GlobalGameSettings.globalActorsScaredAnimOverrideIsSet) {
					return GlobalGameSettings.globalActorsScaredAnimOverrideValue;
				}
				return true;
			}
		}
		private void SetScarednessAnimatorVar()
		{
			float used = ActorShouldActScaredWithAnimations ? 1 : 0;
			// Turning reduces scaredness linearly: with a mod of 0.01, a 30 degree turn gives 1 -
			// 0.3 = 0.7, clamped to 0..1; a global override forcing scared removes this reduction.
			float nonScaredTurnFract = Mathf.Abs(deltaDirectionFromWanted) * GlobalGameSettings.becauseTurningScaredReducerMod;
			if(GlobalGameSettings.globalActorsScaredAnimOverrideIsSet && GlobalGameSettings.globalActorsScaredAnimOverrideValue){
				nonScaredTurnFract = 0;
			}
			float varValue = used - nonScaredTurnFract;
			varValue = Mathf.Clamp01(varValue);
			Animator.SetFloat(m_Scaredness0or1Id, varValue, GlobalGameSettings.scarednessVarDampTime, Time.deltaTime);
		}
		////////
		private void AnimationModeCheck()
		{
			// The debug toggles only work when allowed; Start allows them in the editor.
			if (DrarenixGenericDebugButton.allowTogglAnimModeAndThirdPerson)
			{
				if (ActorController.Character == Characters.Xeno)
				{
					if (Input.GetKeyDown(KeyCode.G) || (Input.touchCount == 3 && Input.GetTouch(2).phase == TouchPhase.Began))
					{
						if (movementToggledMode == ActorMovementDriverMode.JustNavMeshAgent)
						{
							movementToggledMode = ActorMovementDriverMode.RootMotionAnimated;
						}
						else if (movementToggledMode == ActorMovementDriverMode.RootMotionAnimated)
						{
							movementToggledMode = ActorMovementDriverMode.JustNavMeshAgent;
						}
					}
				}
				//keydown k
				if (ActorController.Character == Characters.Xeno)
				{
					if ((Input.GetKeyDown(KeyCode.K) || (Input.touchCount == 4 && Input.GetTouch(3).phase == TouchPhase.Began)) && !DebugConsole.commandField.isFocused)
					{
						toggledDebugCam.gameObject.SetActive(!toggledDebugCam.gameObject.activeInHierarchy);
						if(prevcams == null){
							// The camera list is cached on the first toggle, so cameras created
							// later are not switched; the camera parented under the debug camera
							// is skipped.
							prevcams = FindObjectsOfType<Camera>().ToList();
						}
						foreach(Camera prevcam in prevcams){
							if(prevcam.transform.parent.gameObject == toggledDebugCam){
								continue;
							}
							prevcam.enabled = !toggledDebugCam.activeInHierarchy;
						}

					}
				}
			}
			// Reapplies driver settings only when the mode actually changed.
			if (movementToggledMode != lastMovementToggledMode)
			{
				ChangeMovementDriverMode();
			}
		}
		//////////
		private void ChangeMovementDriverMode()
		{
			lastMovementToggledMode = movementToggledMode;
			UnityEngine.Debug.Log(LogText.System(name + " ChangeMovementMode " + movementToggledMode));
			if (movementToggledMode == ActorMovementDriverMode.JustNavMeshAgent)
			{
				//agent drives animation
				Animator.enabled = false;
				ActorController.NavMeshAgent.updatePosition = true;
				ActorController.NavMeshAgent.updateRotation = true;
				if (ductClimber != null)
				{
					ActorController.NavMeshAgent.autoTraverseOffMeshLink = true;
				}
			}
			//animation drives navmeshagent
			if (movementToggledMode == ActorMovementDriverMode.RootMotionAnimated)
			{
				Animator.enabled = true;
				// In root-motion mode OnAnimatorMove supplies velocity and rotation;
				// updatePosition is left as it was.
				ActorController.NavMeshAgent.updateRotation = false;
				if (ductClimber != null)
				{
					ActorController.NavMeshAgent.autoTraverseOffMeshLink = false;
				}
			}
		}
		public void SetOnAnimatorMoveOverrider(IOnAnimatorMoveOverrider inRider)
		{
			print(""+ActorController.name+" SetOnAnimatorMoveOverrider "+inRider+ " prev: "+ currentOnAnimatorMoveOverrider);
			// An active overrider owns movement, so the agent must not update the transform;
			// clearing it restores the settings of the current mode.
			if (inRider != null)
			{
				ActorController.NavMeshAgent.updatePosition = false;
				ActorController.NavMeshAgent.updateRotation = false;
			}
			else
			{
				if (movementToggledMode == ActorMovementDriverMode.RootMotionAnimated)
				{
					ActorController.NavMeshAgent.updatePosition = true;
					ActorController.NavMeshAgent.updateRotation = false;
				}
				else if (movementToggledMode == ActorMovementDriverMode.JustNavMeshAgent)
				{
					ActorController.NavMeshAgent.updatePosition = true;
					ActorController.NavMeshAgent.updateRotation = true;
				}
			}
			currentOnAnimatorMoveOverrider = inRider;
        }
        [Serializable]
        public class AnimDebugData
        {
            public Vector3 velocityCashed;
            public Vector3 animVel;
            public Vector3 smoothVel;
            public float velocity_diff;
            public float speed_thingy;
        }
        public float alienSpecialAngSpeedMod = 0.01f;

        private void OnAnimatorMove()
        {
            // Near-zero time scale is skipped, because dividing by a near-zero delta time would
            // give huge or invalid velocities.
            if (Time.timeScale < 0.01f) {
                return;
            }
            if (ActorController != null && ActorController.Initialized)
            {
                if (currentOnAnimatorMoveOverrider != null)
                {
                    currentOnAnimatorMoveOverrider.OnOverridingOnAnimatorMove();
                    return;
                }
                // Root motion becomes agent velocity; the NaN and Infinity checks keep invalid
                // values, such as a zero delta time would produce, off the agent.
                Vector3 vel = (Animator.deltaPosition / Time.deltaTime) ;
                if(humanscaleCompensatingMode == HumanScaleConmpensatingMode.MultiplyRootMotion) {
                    vel *= forwardsMovementVariableLUT.humanoidHumanScaleRecordedAt / Animator.humanScale ;
                } 
                bool velisnan = float.IsNaN(vel.x)|| float.IsNaN(vel.y) || float.IsNaN(vel.z);
                bool velisInfinity = float.IsInfinity(vel.x)|| float.IsInfinity(vel.y) || float.IsInfinity(vel.z);
                bool validvel = velisnan == false && velisInfinity == false;
                if(validvel){
                    ActorController.NavMeshAgent.velocity = vel;
                } else {
                    Debug.LogWarning("Not assigning navmeshagent velocity for " + ActorController.name +", isNaN / Infinity check fail:" +vel);
                }
                ActorController.transform.rotation = Animator.rootRotation;
            }

        }
        private float timeLastHadCodeRotSpecialCasePulse = -100f;
        public void KeepCodeRotationOnSpecialCasePulse(){
            timeLastHadCodeRotSpecialCasePulse = Time.time;
        }





		public Animator Animator { get; private set; }
		public ActorController ActorController { get; private set; }
		public Vector3 PrevPosition { get; private set; }
		public Vector3 ParentPosition { get { return ActorController.transform.position; } }
		public Transform ParentTransform { get { return ActorController.transform; } }



		/// <summary>
		/// Reused corner buffer; paths with more than 100 corners are truncated to what fits.
		/// </summary>
		Vector3[] cornsArr = new Vector3[100];

		public bool AnimatorInTransition
		{
			get
			{
				return Animator.IsInTransition(0);
			}
		}

		public void AssertVariableDataIsValid()
		{
			// Registers an issue when no animator controller is assigned or the object is not on
			// the MonitorView layer.
			if (GetComponent<Animator>().runtimeAnimatorController == null)
			{
				ValidatorIssue.CreateAndRegisterValidatorIssue("Actor animatorcontroller is null!", this);
			}
			if (gameObject.layer != LayerMask.NameToLayer("MonitorView"))
			{
				ValidatorIssue.CreateAndRegisterValidatorIssue("Actor model is on wrong layer!", this);
			}
		}
	}
}
