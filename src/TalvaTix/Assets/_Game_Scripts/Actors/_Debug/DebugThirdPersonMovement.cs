/*
 * Moves an actor from keyboard input each frame for debugging, doing nothing until the actor
 * reports it is initialized. Return and Escape switch between the game view and another view. An
 * input vector comes from hackInput or the horizontal and vertical axes. It then either turns and
 * shifts the actor's transform directly or gives the actor a navigation speed and target point.
 */
namespace TalvaTix
{
    using static MendelTools;
    using UnityEngine;

    public class DebugThirdPersonMovement : ExtendedBehavior
    {
        public ActorController Actor;
        public GameView        GameView;
        public bool            useNavMeshAgent;
        public bool            RawInput;
        public float           speed       = 1;
        public float           runMod      = 1.5f;
        public float           turningSpeed = 180;

        public Vector2         hackInput     = Vector2.zero;

        public void Update()
        {
            if (!Actor.Initialized)
            {
                return;
            }

            if (Input.GetKeyDown(KeyCode.Return) && GameView != null
                                                 && !GameView.IsCurrentView)
            {
                GameView.ShowGameView();
            }

            if (Input.GetKeyDown(KeyCode.Escape) && GameView != null
                                                 && GameView.IsCurrentView)
            {
                GameViewController.FindAndSetAmandaView();
            }

            // an externally supplied hackInput takes priority over the player's input
            Vector2 input;
            if (hackInput.magnitude > 0.01f)
            {
                input = hackInput;
            }
            else
            {
                if (RawInput)
                {
                    input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
                }
                else
                {
                    input = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
                }
            }

            // The agent is stopped whenever input length is 0.01 or less, even when
            // useNavMeshAgent is off.
            if (input.magnitude > 0.01f)
            {
                Actor.NavMeshAgent.isStopped = false;
            }
            else
            {
                Actor.NavMeshAgent.isStopped = true;
            }

            if (!useNavMeshAgent)
            {
                // Turning is in degrees per second: with input.x of 1 and turningSpeed 180, one
                // second of holding turns half a circle.
                Actor.transform.Rotate(Actor.transform.up, input.x * turningSpeed * Time.deltaTime);
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    Actor.transform.position += transform.forward * input.y * speed * runMod * Time.deltaTime;
                }
                else
                {
                    Actor.transform.position += transform.forward * input.y * speed * Time.deltaTime;
                }
            }
            else
            {
                // This threshold of 0.1 is higher than the 0.01 stop check, so input lengths
                // between the two take the else branch.
                if (input.magnitude > 0.1f)
                {
                    // Normalizing keeps diagonals from reaching farther: (1,1) becomes about
                    // (0.71, 0, 0.71) before being turned into this object's facing.
                    Vector3 final_input = new Vector3(input.x, 0, input.y).normalized;
                    final_input = transform.TransformDirection(final_input);

                    if (Input.GetKey(KeyCode.LeftShift))
                    {
                        Actor.SetNavigationSpeed(speed * runMod);
                    }
                    else
                    {
                        Actor.SetNavigationSpeed(speed);
                    }

                    // The target sits speed units ahead of this object and is reset every frame,
                    // so it keeps moving ahead.
                    Actor.SetNavigationTarget(transform.position + final_input * speed);
                }
                else
                {
                    Actor.SetNavigationTarget(transform.position);
                }
            }
        }
    }
}
