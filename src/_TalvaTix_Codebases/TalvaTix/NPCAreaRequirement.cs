// Base of the area conditions of an objective: counts how many of the given living, available actors are inside an ActorDetector.
namespace TalvaTix
{
    public class NPCAreaRequirement : ExtendedBehavior
    {
        // Actors that still count: alive and available.
        public int RequiredCount { get; private set; }

        // Of those, the ones inside the area.
        public int NpcCount { get; private set; }

        public void StateUpdate(ActorController[] actors, ActorDetector detector)
        {
            int required = 0;
            int inside = 0;
            for (int i = 0; i < actors.Length; i++)
            {
                ActorController actor = actors[i];
                if (actor == null || !actor.IsAlive || !actor.Available)
                {
                    continue;
                }
                required++;
                if (detector != null && detector.ActorsInside.Contains(actor))
                {
                    inside++;
                }
            }
            RequiredCount = required;
            NpcCount = inside;
        }
    }
}
