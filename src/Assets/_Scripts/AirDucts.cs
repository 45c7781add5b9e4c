/*
 * Provides entrance points for the airducts placed as direct children of this object, published
 * through the static current set in Awake. Each duct resolves lazily to a nearby navmesh point,
 * which is cached in the dictionary and marked by a generated child object. The farthest and
 * nearest lookups compare those points, not the duct pivots.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AirDucts : MonoBehaviour
{
   public static AirDucts current;

	 public List<Transform> ducts;
   public Dictionary<Transform, Vector3> ductsToDuctNavPositions = new Dictionary<Transform, Vector3>();

  private void Awake()
  {			
    current = this;

    // GetComponentsInChildren includes this transform and all its descendants; the parent test
    // keeps only direct children.
    ducts = GetComponentsInChildren<Transform>().Where(x => x.parent == transform).ToList();
    
	}

  public Vector3 GetFarthestEntrance(Vector3 position)
  {
    // Starting at 0 means a duct exactly at the position is never chosen; with no ducts the method
    // logs and returns Vector3.zero.
    float dMax = 0f;
    int iMax = -1;
    for (int i = 0; i < ducts.Count; i++)
    {
      float d = Vector3.Distance(position, GetDuctNavToPosition(ducts[i]));
      if (d > dMax)
      {
        dMax = d;
        iMax = i;
      }
    }
    if (iMax != -1)
    {
      return GetDuctNavToPosition(ducts[iMax]);
    }

    Debug.Log("NO AIRDUCT FOUND?");
    return Vector3.zero;
  }

  public Vector3 GetNearestEntrance(Vector3 position)
  {
    return GetNearest(position, ducts, "NO AIRDUCT FOUND?");
  }

  public Vector3 GetNearest(Vector3 position, List<Transform> list, string errorWhenNotFound)
  {
    // Ducts 666 units or more away are ignored, and ties keep the earliest index.
    float dMin = 666;
    int iMin = -1;
    for (int i = 0; i < list.Count; i++)
    {
      float d = Vector3.Distance(position, GetDuctNavToPosition(list[i]));
      if (d < dMin)
      {
        dMin = d;
        iMin = i;
      }
    }
    if (iMin != -1)
    {
      return GetDuctNavToPosition(list[iMin]);
    }

    Debug.Log(errorWhenNotFound);
    return Vector3.zero;
  }


  Vector3 GetDuctNavToPosition(Transform inDuct)
  {
    if (!ductsToDuctNavPositions.ContainsKey(inDuct))
    {
      var devisedPos = EvalDuctNavToPosition(inDuct);

      ductsToDuctNavPositions.Add(inDuct, devisedPos);

      GameObject posGo = new GameObject("ductAutoGenNicePos");
      posGo.transform.position = devisedPos;
      posGo.transform.parent = inDuct.transform;
    }

    return ductsToDuctNavPositions[inDuct];
  }


  Vector3 EvalDuctNavToPosition(Transform inDuct)
  {

    for (int i = 0; i < 4; i++)
    {
      Vector3 testPos = Vector3.zero;
      if (i == 0)
        testPos = new Vector3(1, 0, 0);
      if (i == 1)
        testPos = new Vector3(0, 0, -1);
      if (i == 2)
        testPos = new Vector3(-1, 0, 0);
      if (i == 3)
        testPos = new Vector3(1, 0, 1);

      // Offsets are tried in order (2,0,0), (0,0,-2), (-2,0,0), (2,0,2); the first whose point has
      // navmesh within 0.1 units is returned as the raw test point, not the sampled hit.
      Vector3 worldPos = inDuct.position + testPos * 2f;
      UnityEngine.AI.NavMeshHit hit;
      bool hitted = UnityEngine.AI.NavMesh.SamplePosition(worldPos, out hit, 0.1f, -1);
      if (hitted)
        return worldPos;
    }

    
      Debug.LogWarning("GetDuctNavToPosition - Damn could not get a better pos than pivot");
      return inDuct.transform.position;
    
  }

}
