/*
 * The stylus input that selects: a ZSUSimpleStylus that also sends OnHovered and OnUnhovered when
 * the hovered object changes, and OnSelected and OnDeselected when a press of SelectButton selects
 * another object (or none). A release closer than minDragDistance to its press counts as a click.
 */
using UnityEngine;

public class ZSStylusSelector : ZSUSimpleStylus
{
	public float minDragDistance = 0.01f;

	public GameObject SelectedObject { get; private set; }
	private GameObject _hovered;

	protected override void OnScriptUpdate()
	{
		base.OnScriptUpdate();

		if (HoverObject != _hovered)
		{
			if (_hovered != null)
				_hovered.SendMessage("OnUnhovered", SendMessageOptions.DontRequireReceiver);
			_hovered = HoverObject;
			if (_hovered != null)
				_hovered.SendMessage("OnHovered", SendMessageOptions.DontRequireReceiver);
		}

		if (GetButtonDown(SelectButton) && HoverObject != SelectedObject)
		{
			if (SelectedObject != null)
				SelectedObject.SendMessage("OnDeselected", SendMessageOptions.DontRequireReceiver);
			SelectedObject = HoverObject;
			if (SelectedObject != null)
				SelectedObject.SendMessage("OnSelected", SendMessageOptions.DontRequireReceiver);
		}
	}
}
