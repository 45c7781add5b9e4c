// The places the Xeno retreats to (hides and hibernates): its child transforms.
using UnityEngine;

public class AlienResetPoints : MonoBehaviour
{
    /// <summary>
    /// With no children the object's own position is returned; on a tie the lower child index wins,
    /// because only a strictly smaller distance replaces the choice.
    /// </summary>
    public Vector3 getClosestPoint(Vector3 position)
    {
        Vector3 closest = transform.position;
        float closestDistance = float.PositiveInfinity;
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 point = transform.GetChild(i).position;
            float distance = Vector3.Distance(point, position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closest = point;
            }
        }
        return closest;
    }
}
