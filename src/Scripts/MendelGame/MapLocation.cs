// A place on the station map the crew are sent to (an objective's location): its target point, the pathway of navigation nodes leading to it and where each character waits there.
using System.Collections.Generic;
using UnityEngine;

namespace TalvaTix
{
    public class MapLocation : ExtendedBehavior
    {
        [Tooltip("Where the NPCs go; this transform if empty")]
        public Transform Target;
        public bool ShowOnMap = true;
        [Tooltip("Navigation nodes from the location outwards (drawn with TaskCreationHelper)")]
        public List<NavigableNode> Pathway = new List<NavigableNode>();

        public Vector3 TargetPosition
        {
            get { return Target != null ? Target.position : transform.position; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!ApplicationQuitting && LevelObjectiveSystem.Initialized)
            {
                LevelObjectiveSystem.RegisterLocation(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (!ApplicationQuitting && MendelTools.ContainsTool(MendelTools.GameTools.LevelObjectiveSystem))
            {
                LevelObjectiveSystem.DeregisterLocation(this);
            }
        }

        // The pathway point nearest to the given position, moved along the pathway by the offset (negative: towards the location).
        public Vector3? GetClosestPointTowards(Vector3 position, int offset)
        {
            if (Pathway.Count == 0)
            {
                return TargetPosition;
            }
            int closest = -1;
            float closestDistance = float.PositiveInfinity;
            for (int i = 0; i < Pathway.Count; i++)
            {
                if (Pathway[i] == null)
                {
                    continue;
                }
                float distance = Vector3.Distance(Pathway[i].CentralPosition, position);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closest = i;
                }
            }
            if (closest < 0)
            {
                return null;
            }
            int index = closest + offset;
            if (index < 0)
            {
                return TargetPosition;
            }
            index = Mathf.Min(index, Pathway.Count - 1);
            return Pathway[index] != null ? Pathway[index].CentralPosition : (Vector3?)null;
        }

        // The waiting place for that character here: its own placement first, then one for anybody.
        public NPCPlacement GetPlacementFor(Characters character)
        {
            NPCPlacement[] placements = GetComponentsInChildren<NPCPlacement>();
            NPCPlacement anyone = null;
            for (int i = 0; i < placements.Length; i++)
            {
                if (placements[i].Character == character)
                {
                    return placements[i];
                }
                if (anyone == null && placements[i].Character == Characters.Unspecified)
                {
                    anyone = placements[i];
                }
            }
            return anyone;
        }
    }
}
