/*
 * Draws an orange 0.15-radius gizmo sphere at this object's position.
 */
using UnityEngine;

public class PathNodeForViz : MonoBehaviour 
{
	void OnDrawGizmos( )
	{
		Gizmos.color	= Color.Lerp( Color.red, Color.yellow, 0.5f );
		Gizmos.DrawSphere( transform.position, 0.15f );
	}
}
