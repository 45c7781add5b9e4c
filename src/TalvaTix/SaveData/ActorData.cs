// Saved state of an actor (crew member or Xeno): alive, available, its commands, pose, and which AI drove it.
using UnityEngine;

namespace TalvaTix.SaveData
{
    public class ActorData
    {
        public string GUID;
        public Characters Character;
        public bool Alive;
        public bool Available;
        public bool HideCommand;
        public bool HurryCommand;
        public bool StopGoCommand;
        public bool DirectionsCommand;
        public Vector3 Position;
        public Vector3 Rotation;
        // the AI controller that drove the actor when saved; null in a level state made without a running level
        public string detailedAIData;

        public static ActorData CreateFromActor(ActorController actor)
        {
            AIController ai = actor.AIController;
            return new ActorData
            {
                GUID = actor.GUID,
                Character = actor.Character,
                Alive = actor.IsAlive,
                Available = actor.Available,
                HideCommand = actor.HideCommandAvailable,
                HurryCommand = actor.HurryCommandAvailable,
                StopGoCommand = actor.StopGoCommandAvailable,
                DirectionsCommand = actor.DrawInstructionsAvailable,
                Position = actor.transform.position,
                Rotation = actor.transform.eulerAngles,
                detailedAIData = ai != null ? ai.GetType().Name : null
            };
        }
    }
}
