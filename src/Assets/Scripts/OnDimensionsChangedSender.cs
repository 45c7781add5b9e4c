/*
 * Forces the parent RectTransform's layout to rebuild immediately whenever this element's size
 * changes, including in edit mode. The parent is looked up once and then cached.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class OnDimensionsChangedSender : UIBehaviour
{
	RectTransform _parentRectTransform;
	public RectTransform ParentRectTransform
	{
		get
		{
			if (_parentRectTransform == null)
			{
				_parentRectTransform = transform.parent as RectTransform;
			}
			return _parentRectTransform;
		}
	}

    protected override void OnRectTransformDimensionsChange()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(ParentRectTransform);
        base.OnRectTransformDimensionsChange();
    }
}
