/*
 * Drives a door's state from its animator and broadcasts changes to observers as DoorEventArgs.
 * SetDoor changes state instantly, switches the navmesh obstacle and raises StateChanged marked
 * instant. The Open, Close, Lock and Unlock calls only start an animation; the animator callbacks
 * bound in OnEnable then update CurrentState and raise a specific event followed by StateChanged.
 * While the door opens, it watches for rapid reopenings with the alien at about the same distance,
 * and then keeps the obstacle up for a while through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LannovanRandomUtils;

namespace TalvaTix
{
      public class BaseDoor : ExtendedBehavior, ISubject<DoorEventArgs>, IValidatable
      {
            //Animation
            public DoorAnimationControl DoorAnimator;
            /// <summary>
            /// Enabled when the door is closed or locked, disabled when it is open. The anti-spam
            /// coroutine also holds it enabled while the door is open.
            /// </summary>
            public GameObject NavMeshObstacle;

            /// <summary>
            /// When true, validation flags the door if it sits more than 0.1 above y = 0.
            /// </summary>
            public bool RequireOnGround = true;

            /// <summary>
            /// A two-slot ring of alien distances, written by OnDoorClosing and TryDetectDoorSpam.
            /// The index flips after each write, so it points at the older value. When closes and
            /// openings alternate, the slot read by GetIsXenoStuck holds the distance recorded at
            /// the previous opening.
            /// </summary>
            private int distancesIndex = 0;
            private float[] lastAlienDistancesToDoor = new float[2];

            /// <summary>
            /// Shared by all doors: the number of deferred-opening coroutines running. It goes up
            /// when one starts and down when it ends or when its door is disabled mid-wait.
            /// </summary>
            public static int doorSpamsDetected = 0;
            public static float lastDoorCooldownSet = 0f;
            /// <summary>
            /// Time.time of openings that each came less than 20 seconds after the previous one.
            /// The list is cleared on a longer gap, so the next opening starts a new run.
            /// </summary>
            List<float> repeatedDoorOpeningStamps = new List<float>();
            /// <summary>
            /// Set while RandomDeferredDoorOpening runs for this door. It stops a second run from
            /// starting and tells OnDisable whether to give back the shared count.
            /// </summary>
            bool deferredDoorOpeningActive;

            protected EventHandler<DoorEventArgs> doorEventHandler;

            //Current state
            private DoorState _currentState = DoorState.Open;
            public DoorState CurrentState
            {
                  get { return _currentState; }
                  protected set
                  {
                        _currentState = value;
                  }
            }

            /// <summary>
            /// Needs DoorAnimator. Without it, the method logs and returns with Initialized still
            /// false, so a later call tries again. Observers receive Initialized before the flag is
            /// set.
            /// </summary>
            public override void Initialize()
            {
                  if (Initialized) return;

                  if (DoorAnimator == null)
                  {
                        Debug.LogError(LogText.SystemError(GetType().Name + " : Failed to initialize because DoorAnimator is missing!"));
                        return;
                    }

                  if (doorEventHandler != null)
                        doorEventHandler(this, DoorEventArgs.Initialized(CurrentState));

                  Initialized = true;
            }

            protected override void OnEnable()
            {
                  base.OnEnable();

                  // Callbacks are bound only if DoorAnimator is assigned when the component is
                  // enabled. OnDisable removes the same set, so re-enabling does not bind them
                  // twice.
                  if (DoorAnimator != null)
                  {
                        DoorAnimator.OnDoorClosing += OnDoorClosing;
                        DoorAnimator.OnDoorClosed += OnDoorCloseDone;
                        DoorAnimator.OnDoorOpening += OnDoorOpening;
                        DoorAnimator.OnDoorOpen += OnDoorOpenDone;

                        DoorAnimator.OnDoorUnlocked += OnDoorUnlocked;
                        DoorAnimator.OnDoorLocking += OnDoorLocking;
                        DoorAnimator.OnDoorLockedDone += OnDoorLockedDone;

                        DoorAnimator.OnStartTransition += OnStartTransition;
                        DoorAnimator.OnEndTransition += OnEndTransition;
                  }
            }

            protected override void OnDisable()
            {
                  // Resets the flag and gives back this door's share of the shared counter before
                  // unbinding.
                  if (deferredDoorOpeningActive)
                  {
                        doorSpamsDetected--;
                        deferredDoorOpeningActive = false;
                  }

                  base.OnDisable();

                  if (DoorAnimator != null)
                  {
                        DoorAnimator.OnDoorClosing -= OnDoorClosing;
                        DoorAnimator.OnDoorClosed -= OnDoorCloseDone;
                        DoorAnimator.OnDoorOpening -= OnDoorOpening;
                        DoorAnimator.OnDoorOpen -= OnDoorOpenDone;

                        DoorAnimator.OnDoorUnlocked -= OnDoorUnlocked;
                        DoorAnimator.OnDoorLocking -= OnDoorLocking;
                        DoorAnimator.OnDoorLockedDone -= OnDoorLockedDone;

                        DoorAnimator.OnStartTransition -= OnStartTransition;
                        DoorAnimator.OnEndTransition -= OnEndTransition;
                  }
            }

            //Generic setter for state
            public void SetDoor(DoorState state)
            {
                  // A DoorState value not listed here does nothing.
                  switch (state)
                  {
                        case DoorState.Closed:

                              SetClosed();
                              break;

                        case DoorState.Open:

                              SetOpen();
                              break;

                        case DoorState.Locked:

                              SetLocked();
                              break;
                  }
            }

            //Set methods
            protected virtual void SetClosed()
            {
                  // The state is set before the animator is told. StateChanged goes out with
                  // Instant true. Closed and locked enable the obstacle; open disables it.
                  CurrentState = DoorState.Closed;

                  if (DoorAnimator != null)
                        DoorAnimator.SetClosed();
                  if (NavMeshObstacle)
                        NavMeshObstacle.SetActive(true);

                  // Send closed event
                  if (doorEventHandler != null)
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState, true));
            }

            protected virtual void SetLocked()
            {
                  CurrentState = DoorState.Locked;

                  if (DoorAnimator != null)
                        DoorAnimator.SetLocked();
                  if (NavMeshObstacle)
                        NavMeshObstacle.SetActive(true);

                  // Send lock event
                  if (doorEventHandler != null)
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState, true));
            }
            protected virtual void SetOpen()
            {
                  CurrentState = DoorState.Open;

                  if (DoorAnimator != null)
                        DoorAnimator.SetOpen();
                  if (NavMeshObstacle)
                        NavMeshObstacle.SetActive(false);

                  // Send open event
                  if (doorEventHandler != null)
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState, true));
            }

            //Transition methods
            [ContextMenu("OPEN DOOR")]
            [InspectorButton]
            protected virtual void OpenDoor()
            {
                  // Only starts the animation. CurrentState and events change later, in callbacks
                  // such as OnDoorOpening and OnDoorOpenDone. CloseDoor, LockDoor and UnlockDoor
                  // work the same way.
                  DoorAnimator.Open();
            }

            [ContextMenu("CLOSE DOOR")]
            [InspectorButton]
            protected virtual void CloseDoor()
            {
                  DoorAnimator.Close();
             }

            [ContextMenu("LOCK DOOR")]
            [InspectorButton]
            protected virtual void LockDoor()
            {
                  DoorAnimator.Lock();
            }

            [InspectorButton]
            public virtual void UnlockDoor()
            {
                  DoorAnimator.Unlock();
            }

            //Event callback from animator
            protected virtual void OnDoorOpening()
            {
                  // The state becomes Open as soon as opening starts. The first opening of a run
                  // only stores its time and leaves the obstacle up until OnDoorOpenDone. Later
                  // openings go through spam detection, which either drops the obstacle at once or
                  // starts the deferred wait.
                  CurrentState = DoorState.Open;

                  if (NavMeshObstacle)
                  {
                        if (repeatedDoorOpeningStamps.Count == 0)
                        {
                              repeatedDoorOpeningStamps.Add(Time.time);
                        }
                        else
                        {
                              TryDetectDoorSpam();
                        }
                  }
                  // Each transition callback raises its specific event first, then StateChanged
                  // with Instant false.
                  if (doorEventHandler != null)
                  {
                        doorEventHandler(this, DoorEventArgs.DoorOpeningEvent());
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState));
                  }
            }

            private void OnDrawGizmosSelected()
            {
                  // Runs in play mode only, because GetIsXenoStuck reads Alien.current. White
                  // shows the current alien distance. Yellow (stuck check passes) or blue (it
                  // fails) shows the stored distance. Gray shows that stored distance plus and
                  // minus the tolerance; the inner gray sphere is drawn only when its radius is
                  // positive.
                  if (Application.isPlaying)
                  {
                        Gizmos.color = Color.white;
                        float currentAlienDistance;
                        bool xenoStuckCheckPassed;
                        GetIsXenoStuck(out currentAlienDistance, out xenoStuckCheckPassed);
                        Gizmos.DrawWireSphere(transform.position, currentAlienDistance);

                        if (xenoStuckCheckPassed)
                        {
                              Gizmos.color = Color.yellow;
                        }
                        else
                        {
                              Gizmos.color = Color.blue;
                        }
                        Gizmos.DrawWireSphere(transform.position, lastAlienDistancesToDoor[distancesIndex]);
                        Gizmos.color = Color.gray;
                        if (lastAlienDistancesToDoor[distancesIndex] - GetXenoStuckTolerance() > 0)
                        {
                              Gizmos.DrawWireSphere(transform.position, lastAlienDistancesToDoor[distancesIndex] - GetXenoStuckTolerance());
                        }
                        Gizmos.DrawWireSphere(transform.position, lastAlienDistancesToDoor[distancesIndex] + GetXenoStuckTolerance());

                  }
            }

            private void TryDetectDoorSpam()
            {
                  bool isDoorSpamDetected = false;
                  // Example: with a last stamp at 25, an opening at 30 is fast and is added to the
                  // list, while one at 50 clears the list.
                  bool repeatedOpeningsFast = Time.time - repeatedDoorOpeningStamps[repeatedDoorOpeningStamps.Count - 1] < 20f;
                  if (repeatedOpeningsFast)
                  {
                        repeatedDoorOpeningStamps.Add(Time.time);
                  }
                  else
                  {
                        repeatedDoorOpeningStamps.Clear();
                  }
                  float currentAlienDistance;
                  bool xenoStuckCheckPassed;
                  // The stored slot is read here before this opening's distance overwrites it
                  // below.
                  GetIsXenoStuck(out currentAlienDistance, out xenoStuckCheckPassed);
                  // Spam needs both a fast opening and an alien at about the same distance as at
                  // the compared earlier check.
                  if (repeatedOpeningsFast && xenoStuckCheckPassed)
                  {
                        Debug.Log(GetType().Name + " " + gameObject.name + " " + "player is spamming door. dist to alien: " + currentAlienDistance +" t: " + Time.time);
                        if (repeatedDoorOpeningStamps.Count > 1)
                        {
                              isDoorSpamDetected = true;
                        }
                  }
                  else
                  {
                        string reason;
                        if (!repeatedOpeningsFast)
                        {
                              reason = "not fast enough ";
                        }
                        else
                        {
                              reason = "xeno is not stuck";
                        }
                        Debug.Log(GetType().Name + " " + gameObject.name + " " + "not mitigating door spam. because " + reason + "\ndist to alien: " + currentAlienDistance + " t: " + Time.time);
                  }
                  lastAlienDistancesToDoor[distancesIndex] = currentAlienDistance;
                  if (distancesIndex == 0)
                  {
                        distancesIndex = 1;
                  }
                  else
                  {
                        distancesIndex = 0;
                  }
                  // Either hold the obstacle up through the coroutine, or drop it now.
                  if (isDoorSpamDetected)
                  {
                        StartCoroutine(RandomDeferredDoorOpening());
                  }
                  else
                  {
                        NavMeshObstacle.SetActive(false);
                  }
            }

            private void GetIsXenoStuck(out float currentAlienDistance, out bool xenoStuckCheckPassed)
            {
                  // Example: a stored 10 and a current 11.5 pass with the tolerance of 2.5; a
                  // current 13 does not.
                  currentAlienDistance = Vector3.Distance(Alien.current.transform.position, transform.position);
                  float tolerance = GetXenoStuckTolerance();
                  xenoStuckCheckPassed = Mathf.Abs(currentAlienDistance - lastAlienDistancesToDoor[distancesIndex]) < tolerance;
            }

            float GetXenoStuckTolerance()
            {
                  return 2.5f;
            }

            IEnumerator RandomDeferredDoorOpening()
            {
                  // Only one deferral runs per door. Extra calls end here without touching the
                  // counter.
                  if (deferredDoorOpeningActive)
                        yield break;
                  deferredDoorOpeningActive = true;

                  doorSpamsDetected++;

                  float seconds = 0f;
                  // The wait is the mean gap between stored stamps plus 5 seconds. With a single
                  // stamp it is a random value from 6 to 10 seconds.
                  if (repeatedDoorOpeningStamps.Count == 1)
                  {
                        seconds = 6+4*UnityEngine.Random.value;
                  }
                  else
                  {
                        for (int i = 1; i < repeatedDoorOpeningStamps.Count; i++)
                        {
                              // Running mean of the gaps: stamps 0, 8 and 14 give 8, then (8·1 +
                              // 6) / 2 = 7, so the wait becomes 12.
                              seconds = (seconds * (i - 1) + (repeatedDoorOpeningStamps[i] - repeatedDoorOpeningStamps[i - 1])) / i; // average
                        }
                        seconds += 5; // to be a bit slower than player
                  }
                  lastDoorCooldownSet = seconds;
                  Debug.Log(GetType().Name + " " + gameObject.name + " " + "preventing player door spam with random wait of " + seconds + " t: " + Time.time);
                  float waitStart = Time.time;
                  // Counts down in 0.5 s steps and re-enables the obstacle each step, so it comes
                  // back even after OnDoorOpenDone disables it. A 12 s wait takes 24 steps.
                  while (seconds > 0)
                  {
                        NavMeshObstacle.SetActive(true);
                        // Any tracked NPC closer than 5 units ends the wait before the next step.
                        for (int i = 0; i < MendelTools.ActorTracker.NPCs.Length; i++)
                        {
                              if (Vector3.Distance(MendelTools.ActorTracker.NPCs[i].transform.position, transform.position) < 5)
                              {
                                    Debug.Log("aborting doors spam prevention because npc nearby");
                                    seconds = 0f;
                              }
                        }

                        if (seconds == 0f)
                              break;

                        yield return new WaitForSeconds(0.5f);

                        seconds -= 0.5f;
                  }
                  // The obstacle is dropped only if the door is still open. A closed or locked
                  // door keeps it.
                  if (CurrentState == DoorState.Open)
                        NavMeshObstacle.SetActive(false);

                  doorSpamsDetected--;
                  deferredDoorOpeningActive = false;
            }

            /// <summary>
            /// Disables the obstacle even while a deferred opening runs, but that coroutine enables
            /// it again on its next step.
            /// </summary>
            protected virtual void OnDoorOpenDone()
            {
                  CurrentState = DoorState.Open;
                  Debug.Log(LogText.Gameplay(name + " : door open"));

                  if (NavMeshObstacle)
                  {
                        NavMeshObstacle.SetActive(false);
                  } 
                  if (doorEventHandler != null)
                  {
                        doorEventHandler(this, DoorEventArgs.DoorOpenEvent());
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState));
                  }
            }

            protected virtual void OnDoorClosing()
            {
                  CurrentState = DoorState.Closed;

                  // Records the alien's distance as the door starts closing, for the stuck check
                  // at a later opening.
                  lastAlienDistancesToDoor[distancesIndex] = Vector3.Distance(transform.position, Alien.current.transform.position);
                  if (distancesIndex == 0)
                  {
                        distancesIndex = 1;
                  }
                  else
                  {
                        distancesIndex = 0;
                  }

                  if (doorEventHandler != null)
                  {
                        doorEventHandler(this, DoorEventArgs.DoorClosingEvent());
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState));
                  }
            }

            protected virtual void OnDoorCloseDone()
            {
                  CurrentState = DoorState.Closed;
                  Debug.Log(LogText.Gameplay(name + " : door closed"));
                  if (NavMeshObstacle)
                        NavMeshObstacle.SetActive(true);

                  if (doorEventHandler != null)
                  {
                        doorEventHandler(this, DoorEventArgs.DoorClosed());
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState));
                  }
            }

            protected virtual void OnDoorLocking()
            {
                  CurrentState = DoorState.Locked;

                  if (doorEventHandler != null)
                  {
                        doorEventHandler(this, DoorEventArgs.DoorLocking());
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState));
                  }
            }

            protected virtual void OnDoorLockedDone()
            {
                  CurrentState = DoorState.Locked;

                  if (doorEventHandler != null)
                  {
                        doorEventHandler(this, DoorEventArgs.DoorLocked());
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState));
                  }
            }
            /// <summary>
            /// Leaves CurrentState unchanged, so StateChanged carries the state from before the
            /// unlock, while the DoorUnlocked args report Closed.
            /// </summary>
            protected virtual void OnDoorUnlocked()
            {
                  if (doorEventHandler != null)
                  {
                        doorEventHandler(this, DoorEventArgs.DoorUnlocked());
                        doorEventHandler(this, DoorEventArgs.StateChanged(CurrentState));
                  }
            }

            /// <summary>
            /// Empty hooks bound to the animator's transition start and end, for subclasses to
            /// override.
            /// </summary>
            protected virtual void OnStartTransition()
            {
            }

            protected virtual void OnEndTransition()
            {
            }

            //ISubject implementation
            public void Attach(IObserver<DoorEventArgs> observer)
            {
                  // Removing before adding keeps one subscription if the same observer is attached
                  // twice. Only the new observer then gets OnAttached with the current state.
                  doorEventHandler -= observer.HandleEvent;
                  doorEventHandler += observer.HandleEvent;
                  observer.HandleEvent(this, DoorEventArgs.OnAttachEvent(CurrentState));
            }

            public void Detach(IObserver<DoorEventArgs> observer)
            {
                  doorEventHandler -= observer.HandleEvent;
            }

            public virtual void AssertVariableDataIsValid()
            {
                  if (RequireOnGround)
                  {
                        if (transform.position.y > 0.1f)
                        {
                              // The offered fix moves the door to y = 0 and keeps x and z.
                              ValidatorIssue.CreateAndRegisterValidatorIssueWithSolution(GetType().Name + " is off the ground! this might cause issues with navigation and look pretty bad if seen from monitor. ", this, "Set to ground",
                                    ()=> { transform.position = new Vector3(transform.position.x, 0f, transform.position.z); });
                        }
                  }
            }
      }
}
