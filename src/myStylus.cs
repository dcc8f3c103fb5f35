/**
 * @file myStylus.cs
 * @brief Contains the myStylus class.
 **/

/**
 * @brief This is an example script demonstrating how
 * to use the Plugin API's to implement stylus operations
 * and tasks within a Unity environment.
 *
 * This example assumes a scene with at least one ZSTracker prefab
 * in order to be able to track the stylus.
 **/

using UnityEngine;

public class myStylus : MonoBehaviour 
{
	private ZSCore core;
	
	public Vector3 stylusPosition;
	public Quaternion stylusRotation;
	public Vector3 stylusForward;
	public Vector3 stylusUp;
	public Vector3 stylusRight;
	public bool[] buttons = new bool[3];
	
	void Start()
	{
		this.core = (ZSCore)FindObjectOfType(typeof(ZSCore));
			
		// enable stylus LED and set it to black
		this.core.SetStylusLedEnabled(true);
		this.core.SetStylusLedColor(ZSCore.StylusLedColor.Black);
		// setup stylus vibration parameters
		this.core.SetStylusVibrationEnabled(true);
		this.core.SetStylusVibrationOffPeriod(0.0f);
		this.core.SetStylusVibrationOnPeriod(0.1f);			
		this.core.SetStylusVibrationRepeatCount(-1);// negative value = loop indefinitely
	}
	
	// Update is called once per frame
	void Update()
	{
		Matrix4x4 trackerPose = this.core.GetTrackerTargetWorldPose(ZSCore.TrackerTargetType.Primary);
		
		stylusForward = trackerPose * Vector3.forward;
		stylusUp = trackerPose * Vector3.up;
		stylusRight = trackerPose * Vector3.right;
		stylusPosition = trackerPose * new Vector4(0,0,0,1);
		stylusRotation = Quaternion.LookRotation(stylusForward, stylusUp);
		
		
		//determine buttons
		for(int button=0;button<3;button++) {
			buttons[button] = this.core.IsTrackerTargetButtonPressed(ZSCore.TrackerTargetType.Primary, button);	
		}
	}
}
