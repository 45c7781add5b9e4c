/*
 * Keeps one child WiredRadioButton looking selected at a time and reports the choice as an index
 * into the buttons GetComponentsInChildren finds, optionally picking one at Start.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class WiredRadioButtonParent : MonoBehaviour {
	[Serializable]
	public class WiredRadioButtonSelectEvent : UnityEvent<int> {}
	
	public WiredRadioButtonSelectEvent onSelectionChanged;
	public WiredRadioButton toSelectAtStart;
	public bool onlyDoVisualStartSelect;
	
	void Start () {
		if(toSelectAtStart != null) ChoseARadioButton(toSelectAtStart, onlyDoVisualStartSelect);
	}

	public void ChoseARadioButton(WiredRadioButton wiredRadioButton, bool onlyVisual = false) {
		var radios = GetComponentsInChildren<WiredRadioButton>();
		foreach (var item in radios) {
			var selected = (item == wiredRadioButton);
			item.SetLookLikeSelected(selected);
		}
		if(!onlyVisual) {
			// The index follows the order GetComponentsInChildren returns, and a button not among
			// the children gives -1.
			var whichSelected = Array.IndexOf(radios, wiredRadioButton);
			onSelectionChanged.Invoke(whichSelected);
		}
	}
	
}
