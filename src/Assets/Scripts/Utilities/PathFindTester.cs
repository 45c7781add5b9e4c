/*
 * Edit-mode helper that computes and draws the navmesh path between two marker transforms every
 * frame, and destroys itself in Play mode. Reset creates the markers as zeroed children carrying
 * Waypoint components.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathFindTester : MonoBehaviour {
	public Transform findFrom;
	public Transform findTo;
	UnityEngine.AI.NavMeshPath path;
	void Start () {
		name = "PathFindTester";
		if(Application.isPlaying) Destroy(gameObject);
		else path = new UnityEngine.AI.NavMeshPath();
	}
	void Reset() {
		findFrom = new GameObject("findFrom").transform;
		findTo = new GameObject("findTo").transform;
		findFrom.transform.parent = transform;
		findTo.transform.parent = transform;
		DrarenixMendelUtils.ZeroOutTransform(findFrom);
		DrarenixMendelUtils.ZeroOutTransform(findTo);
		findFrom.gameObject.AddComponent<TalvaTix.Waypoint>();
		findTo.gameObject.AddComponent<TalvaTix.Waypoint>();
	}
	void Update () {
		// In the editor, Update can run when Start has not created the path, so it is created here
		// if missing.
		if(path == null) path = new UnityEngine.AI.NavMeshPath();
		UnityEngine.AI.NavMesh.CalculatePath(findFrom.position, findTo.position, UnityEngine.AI.NavMesh.AllAreas, path);
		DrarenixMendelUtils.VisualizeNavMeshPath(path);
	}
}
