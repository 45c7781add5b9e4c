/*
 * Records a game object with a timestamp and a copy of its position taken at construction, so
 * later movement of the object is not reflected.
 */
using UnityEngine;
using TalvaTix;


public class TempObservation
{
  public TempObservation(GameObject go, float timestamp)
  {
    this.gameObject = go;
    this.position = go.transform.position;
    this.timestamp = timestamp;
  }

  public GameObject gameObject { get; private set; }
  public float timestamp { get; private set; }
  public Vector3 position { get; private set; }
}
