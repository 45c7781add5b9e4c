/*
 * Makes a radio button look selected or unselected by showing its wire and tinting text and frame,
 * and reports a click to the nearest WiredRadioButtonParent above it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WiredRadioButton : MonoBehaviour {
	public Text textToColor;
	public Image frameToColor;
	public GameObject wire;
	public Color greyColor;
	public Color whiteColor;

	public void SetLookLikeSelected(bool setTo) {
		wire.SetActive(setTo);
		var selectedColor = setTo ? whiteColor : greyColor;
		textToColor.color = selectedColor;
		frameToColor.color = selectedColor;
	}

	public void SelectedThis() {
		var w = GetComponentInParent<WiredRadioButtonParent>();
		w.ChoseARadioButton(this);
	}
}
