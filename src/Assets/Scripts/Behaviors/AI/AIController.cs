// Base of the actors' AIs (NPC, Alien, CritterAI): the ActorController it drives, the route the player draws for it, its speeds and what its utility AI last did.
using System.Collections.Generic;
using UnityEngine;
using Apex.AI;
using TalvaTix.SaveData;

namespace TalvaTix
{
    public class AIController : ExtendedBehavior
    {
        public float MaxSpeed = 2f;
        public float MinSpeed = 1f;

        // The route being followed, and the one the player is drawing on the map.
        public List<NavigableNode> Instructions = new List<NavigableNode>();
        public List<NavigableNode> DrawnInstructions = new List<NavigableNode>();

        public bool BeingInstructed { get; set; }

        // Name of the last AI action run and when.
        public KeyValuePair<string, float> debugLatestExecutedAction;

        private ActorController _actor;
        private float _lastDecisionTime = -1f;
        private string _lastDecision;

        public static bool DetailedAIDebugMode { get; private set; }

        // Seconds between the latest two decisions of an AI.
        public static float AIDeltaTime { get; private set; }

        public ActorController Actor
        {
            get
            {
                if (_actor == null)
                {
                    _actor = FetchComponentInParent<ActorController>();
                }
                return _actor;
            }
        }

        public float Speed
        {
            get { return Actor.NavMeshAgent.speed; }
            set { Actor.SetNavigationSpeed(value); }
        }

        public static bool ToggleDetailedAIDebugMode()
        {
            DetailedAIDebugMode = !DetailedAIDebugMode;
            if (DetailedAIDebugMode)
            {
                ActorDebugGUI.TryCreate();
            }
            return DetailedAIDebugMode;
        }

        public void MoveTo(Vector3 position)
        {
            Actor.SetNavigationTarget(position);
        }

        public void ApplyDrawnInstructions()
        {
            Instructions.Clear();
            Instructions.AddRange(DrawnInstructions);
            DrawnInstructions.Clear();
            Debug.Log(LogText.AI(Actor.name + " got a route of " + Instructions.Count + " points"), this);
        }

        public virtual void SetTargetLocation(MapLocation location)
        {
            Debug.Log(LogText.AI(GetType().Name + " " + name + " does not go to locations"), this);
        }

        public void DebugExecutedAction(object action, IAIContext context)
        {
            if (_lastDecisionTime >= 0f && Time.time != _lastDecisionTime)
            {
                AIDeltaTime = Time.time - _lastDecisionTime;
            }
            string actionName = action.GetType().Name;
            // A decision's first action (a composite runs more at the same time) is printed when it changes, with what led to it.
            if (DetailedAIDebugMode && Time.time != _lastDecisionTime && actionName != _lastDecision)
            {
                _lastDecision = actionName;
                Debug.Log(LogText.AI(Actor.name + " decides " + actionName + " (" + DecisionReason(context) + ")"), this);
            }
            _lastDecisionTime = Time.time;
            debugLatestExecutedAction = new KeyValuePair<string, float>(actionName, Time.time);
        }

        // What the AI's choice rests on, for the printed decisions.
        protected virtual string DecisionReason(IAIContext context)
        {
            return "";
        }

        public virtual void OnReset()
        {
            ClearInstructions();
        }

        public virtual void ApplySavedData(ActorData data)
        {
            ClearInstructions();
        }

        private void ClearInstructions()
        {
            BeingInstructed = false;
            Instructions.Clear();
            DrawnInstructions.Clear();
        }
    }
}
