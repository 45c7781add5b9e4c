/*
 * Switches UI elements between a normal and a "big" state. Each subclass captures its original
 * value once, on Start or on the first Scale call, whichever comes first. Scale(true) applies the
 * configured big value and Scale(false) restores the captured one. The context-menu methods copy
 * the current value into the big setting, so the inspector can record the enlarged layout.
 */
using UnityEngine;
using UnityEngine.UI;


public abstract class SimpleUIScalerComponent : MonoBehaviour {
    // use this if you want to resize this specific thing to size, use overthetop scale if you just want to
    // mass scale all ui however
    public abstract void Scale(bool scaleToBig);

}

public class SimpleUIScalerComponentRectSize : SimpleUIScalerComponent {
    public Vector2 scaleRectToWhenBig;
	Vector2 origRectSize;
    bool beenInit;
	[ContextMenu("TakeSizeFromNow")]
	public void TakeSizeFromNow() {
		scaleRectToWhenBig = GetComponent<RectTransform>().rect.size;
	}
	void Start() {
		InitIfNotInit();
	}
    /// <summary>
    /// Runs the capture only once, so a Scale call before Start still records the unscaled size and
    /// Start then leaves it alone.
    /// </summary>
    void InitIfNotInit() {
        if(!beenInit) {
			origRectSize = GetComponent<RectTransform>().rect.size;
        }
		beenInit = true;
    }

    public override void Scale(bool scaleToBig)	
    {
        InitIfNotInit();
        Vector2 sizeTo;
        if(scaleToBig) sizeTo = scaleRectToWhenBig; 
        else sizeTo = origRectSize;
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sizeTo.x);
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeTo.y);
    }
}
public class SimpleUIScalerComponentText : SimpleUIScalerComponent {
    bool beenInit;
    public int textSizeWhenBig = 30;
    /// <summary>
    /// Any inspector value is replaced by the real font size the first time InitIfNotInit runs.
    /// </summary>
    public int origTextSize = -1;
	[ContextMenu("TakeSizeFromNow")]
	public void TakeSizeFromNow() {
		textSizeWhenBig = GetComponent<Text>().fontSize;
	}
	void Start() {
		InitIfNotInit();
	}
    void InitIfNotInit() {
        if(!beenInit) {
			origTextSize = GetComponent<Text>().fontSize;
        }
		beenInit = true;
    }
    public override void Scale(bool scaleToBig)	
    {
        InitIfNotInit();
        int sizeTo;
        if(scaleToBig) sizeTo = textSizeWhenBig;
        else sizeTo = origTextSize;
        // With best fit, Unity picks the rendered size itself up to resizeTextMaxSize and ignores
        // fontSize, so for wrapping best-fit text the cap is changed instead.
        if(GetComponent<Text>().resizeTextForBestFit && GetComponent<Text>().horizontalOverflow == HorizontalWrapMode.Wrap) {
            GetComponent<Text>().resizeTextMaxSize = sizeTo;
        } else {
            GetComponent<Text>().fontSize = sizeTo;
        }
    }
}
public class SimpleUIScalerComponentPositionOffset : SimpleUIScalerComponent {
	public Vector2 posToSetWhenBig;
	Vector2 origAnchPosition;
    bool beenInit;
	[ContextMenu("TakFromNow")]
	public void TakeFromNow() {
		posToSetWhenBig = GetComponent<RectTransform>().anchoredPosition;
	}
	void Start() {
		InitIfNotInit();
	}
    void InitIfNotInit() {
        if(!beenInit) {
			origAnchPosition = GetComponent<RectTransform>().anchoredPosition;
        }
		beenInit = true;
    }

    public override void Scale(bool scaleToBig)	
    {
        InitIfNotInit();
        Vector2 posTo;
        if(scaleToBig) posTo = posToSetWhenBig; 
        else posTo = origAnchPosition;
		GetComponent<RectTransform>().anchoredPosition = posTo;
    }
}
