/*
 * Puts a cytaVio UI control into the scene. Awake creates the control of the type named by
 * FrameworkControlType with Size as its layout size, in this object's local units. Each update
 * lays out and updates the control, then hands it the scene's stylus input: while the stylus
 * hovers over this object, the controls under the hover point are entered and exited; a press of
 * the input's SelectButton activates them and, while held, drags them with the pointer's position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using cytaVio.UI;

public class ZSUFrameworkControlProxy : ZSUMonoBehavior
{
	public string FrameworkControlType = "cytaVio.UI.Utility.Button";
	public Vector3 Size = new Vector3(100.0f, 100.0f, 1.0f);

	public FrameworkControl FrameworkControl { get; private set; }

	private ZSUIStylusInput _stylusInput;
	private List<FrameworkControl> _hovered = new List<FrameworkControl>();
	private List<FrameworkControl> _dragged;

	#region Script Life-Cycle Management
	protected override void OnScriptAwake()
	{
		base.OnScriptAwake();
		FrameworkControl = (FrameworkControl)Activator.CreateInstance(Type.GetType(FrameworkControlType, true));
		FrameworkControl.LayoutAttributes.Size = Size;
	}

	protected override void OnScriptStart()
	{
		base.OnScriptStart();
		_stylusInput = (ZSUIStylusInput)FindObjectOfType(typeof(ZSUIStylusInput));
	}

	protected override void OnScriptUpdate()
	{
		base.OnScriptUpdate();
		FrameworkControl.Update();
		if (_stylusInput == null)
			return;

		// The pointer in this object's local units, while it is over this object.
		bool isOver = _stylusInput.HoverObject == gameObject;
		Vector3 pointer = transform.InverseTransformPoint(_stylusInput.HoverPoint);
		List<FrameworkControl> hovered = isOver ? FrameworkControl.ControlsAt(pointer - FrameworkControl.Position) : new List<FrameworkControl>();

		foreach (FrameworkControl control in _hovered)
			if (!hovered.Contains(control))
				control.NotifyPointerExited(Message("PointerExited", control, pointer));
		foreach (FrameworkControl control in hovered)
			if (!_hovered.Contains(control))
				control.NotifyPointerEntered(Message("PointerEntered", control, pointer));
		_hovered = hovered;

		int button = _stylusInput.SelectButton;
		if (_stylusInput.GetButtonDown(button) && hovered.Count > 0)
		{
			_dragged = hovered;
			foreach (FrameworkControl control in hovered)
				control.NotifyPointerActivated(Message("PointerActivated", control, pointer));
		}
		else if (_stylusInput.GetButton(button) && _dragged != null)
		{
			if (isOver)
				foreach (FrameworkControl control in _dragged)
					control.NotifyPointerDragged(Message("PointerDragged", control, pointer));
		}
		else
		{
			_dragged = null;
		}
	}
	#endregion

	static PointerMessage Message(string name, FrameworkControl control, Vector3 pointer)
	{
		// Relative to the control's centre; the panel is flat, so depth is dropped.
		Vector3 local = pointer - control.AbsolutePosition;
		local.z = 0.0f;
		return new PointerMessage(name, control, local);
	}
}
