/*
 * Reads the primary tracked target's four buttons and its world pose on every update, and turns
 * them into button queries and a hover point. Each OnScriptUpdate first copies the current button
 * states into the previous array and then samples new ones, so the Down and Up queries compare two
 * consecutive updates. In Wand mode the hover point sits a fixed distance along the pen. In Laser
 * mode a physics ray from the pen picks the hovered object and point.
 */
using UnityEngine;
using cytaVio.Common;

public class ZSUSimpleStylus : ZSUIStylusInput
{
	public enum StylusModeEnum {Laser, Wand};
	public StylusModeEnum StylusMode = StylusModeEnum.Laser;
	private ZSCore _cytaVioInterface;
	public float WandLength = 0.15f;
	
	/// <summary>
	/// Indexed by button id 0 to 3; any other id makes the queries throw IndexOutOfRangeException.
	/// </summary>
	private bool[] _stylusButtonState = new bool[4];
	private bool[] _stylusButtonStatePrevious = new bool[4];
	
	#region Class element accessors
	override public Vector3 HoverPoint {get; protected set;}
	override public Vector3 Direction {get; protected set;}
	override public GameObject HoverObject {get; protected set;}
	#endregion
	
	#region Public Interface
	public override bool GetButton(int buttonId)
	{
		 return _stylusButtonState[buttonId];
	}

	public override bool GetButtonDown(int buttonId)
	{
		 // True only during the one update in which the button went from released to pressed.
		 return ((_stylusButtonState[buttonId]) & (!_stylusButtonStatePrevious[buttonId]));
	}

	public override bool GetButtonUp(int buttonId)
	{
		return ((!_stylusButtonState[buttonId]) & (_stylusButtonStatePrevious[buttonId]));
	}
	#endregion
	
	#region Script Life-Cycle Management
	protected override void OnScriptAwake()
	{
		base.OnScriptAwake();
	}

	protected override void OnScriptStart()
	{
		base.OnScriptStart();
		// The scene needs an object named ZSCore that carries a ZSCore component; if no object has
		// that name, Find returns null and this line throws.
		_cytaVioInterface = GameObject.Find("ZSCore").GetComponent<ZSCore>();
	}

	protected override void OnScriptUpdate()
	{
		base.OnScriptUpdate();
		
		// exit out if the cytavio interface isn't available
		if (_cytaVioInterface==null)
			return;

		// update the button states
		for (int i=0; i<4; i++)
		{
			bool buttonState = _cytaVioInterface.IsTrackerTargetButtonPressed(ZSCore.TrackerTargetType.Primary, i);
			_stylusButtonStatePrevious[i]=_stylusButtonState[i];
			_stylusButtonState[i]=buttonState;
		}

		// update the hover point
		if (StylusMode == StylusModeEnum.Wand)
		{
        	Matrix4x4 trackerTargetMatrix = _cytaVioInterface.GetTrackerTargetWorldPose(ZSCore.TrackerTargetType.Primary);

        	Vector4 translation = trackerTargetMatrix * new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
        	// Vector3.forward converts to a Vector4 with w of zero, so the pose's translation is
        	// left out and only its rotation and scale act on the direction.
        	Vector4 direction = trackerTargetMatrix * Vector3.forward;

			// With WandLength 0.15 and the pen at the origin pointing along +z, the hover point is
			// (0, 0, 0.15).
			HoverPoint = new Vector3(translation.x + direction.x * WandLength, 
				translation.y + direction.y * WandLength, translation.z + direction.z * WandLength);
			Direction = direction;
		}
		else if (StylusMode == StylusModeEnum.Laser)
		{
			// get the tracker target matrix
			Matrix4x4 trackerTargetMatrix = _cytaVioInterface.GetTrackerTargetWorldPose(ZSCore.TrackerTargetType.Primary);
			
        	Vector4 translation = trackerTargetMatrix * new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
        	Vector4 direction = trackerTargetMatrix * Vector3.forward;
			
			// Do a raycast from the stylus to find the interaction point
			RaycastHit hitInfo;
			
			Vector3 hoverPoint;
			
			if (Physics.Raycast(translation, direction, out hitInfo, float.MaxValue))
			{
				HoverObject = hitInfo.collider.gameObject;
				hoverPoint = hitInfo.point;
			}
			else
			{
				HoverObject = null;
				hoverPoint = ((Vector3)direction).MakeInfinite();
			}

			HoverPoint = hoverPoint;
		}
	}
	#endregion
}
