using UnityEngine;

/*
 * MUat be in the editor 
 * will constantly get rays for visualizing bones
 */

[ExecuteInEditMode]
public class DrawRaysToChildren : MonoBehaviour
{
	/// <summary>
	/// Debug.DrawLine lasts a single frame, so the lines are redrawn on every Update, including in
	/// edit mode.
	/// </summary>
	void Update()
	{
		DrawRaysRecursive(transform);
	}
	
	/// <summary>
	/// Recursion depth equals the hierarchy depth below this transform.
	/// </summary>
	void DrawRaysRecursive(Transform inTrans)
	{
		foreach (Transform ch in inTrans)
		{
			Debug.DrawLine(inTrans.position, ch.position);
			DrawRaysRecursive(ch);
		}
	}
	
}
