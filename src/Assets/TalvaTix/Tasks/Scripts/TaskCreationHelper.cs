// Level-design helper on a MapLocation: the pathway of navigation nodes drawn on the map from the location outwards, stored into the location by CreatePathway.
using System.Collections.Generic;
using UnityEngine;

namespace TalvaTix
{
    public class TaskCreationHelper : ExtendedBehavior
    {
        public List<NavigableNode> pathway = new List<NavigableNode>();

        public void CreatePathway()
        {
            // Also finds a MapLocation on this GameObject itself.
            MapLocation location = GetComponentInParent<MapLocation>();
            if (location == null)
            {
                Debug.LogError(LogText.SystemError(name + " : no MapLocation to store the pathway in"), this);
                return;
            }
            // Copied, so clearing this helper's list later leaves the stored pathway intact.
            location.Pathway = new List<NavigableNode>(pathway);
            for (int i = 0; i < pathway.Count; i++)
            {
                // Each node now points at this location, replacing any earlier one.
                pathway[i].Location = location;
            }
            Debug.Log(LogText.System(location.name + " pathway set to " + pathway.Count + " nodes"), this);
        }
    }
}
