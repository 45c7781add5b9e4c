/*
 * Logs the text of paused flow objects, keeps the first branch from each branch update, and plays
 * it on this object's ArticyFlowPlayer when Space is released.
 */
using UnityEngine;
using Articy.Unity;
using Articy.Unity.Interfaces;
using System.Collections.Generic;

public class MyDialogueHandler : MonoBehaviour, IArticyFlowPlayerCallbacks
{
	Branch firstBranch;
	public void OnFlowPlayerPaused(IFlowObject aObject)
	{
		IObjectWithText textObject = aObject as IObjectWithText;
		if (textObject != null)
		{
			Debug.Log(textObject.Text);
		}
	}

	public void OnBranchesUpdated(IList<Branch> aBranches)
	{
		// use the first branch for now
		if (aBranches.Count > 0)
			firstBranch = aBranches[0];
	}
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Space))
		{
			if (firstBranch != null)
				this.GetComponent<ArticyFlowPlayer>().Play(firstBranch);
		}
	}
}
