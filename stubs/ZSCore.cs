/*
 * Stand-in for the stereo display and stylus tracker (not the device or its plugin): the host sets
 * the stylus pose and buttons and the head position; the LED, vibration, world scale, field-of-view
 * scale, stereo level and far clip are kept as the scripts set them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZSCore : MonoBehaviour
{
	public enum Eye { Left, Right, Center }
	public enum TrackerTargetType { Head, Primary, Secondary }
	public enum StylusLedColor { Black, White, Red, Green, Blue, Cyan, Magenta, Yellow }

	/// <summary>The object whose camera renders the stereo view.</summary>
	public GameObject m_currentCamera;

	// set by the host
	public Vector3 headPosition = Vector3.zero;
	public float interPupillaryDistance = 0.06f;
	public bool eyesSwapped;

	// kept as set
	public float worldScale = 1f;
	public float fieldOfViewScale = 1f;
	public float stereoLevel = 1f;
	public float farClip = 1000f;
	public bool stylusLedEnabled;
	public StylusLedColor stylusLedColor;
	public bool stylusVibrationEnabled;
	public float stylusVibrationOnPeriod, stylusVibrationOffPeriod;
	public int stylusVibrationRepeatCount;
	public bool stylusVibrating;

	readonly Dictionary<TrackerTargetType, Matrix4x4> _poses = new Dictionary<TrackerTargetType, Matrix4x4>();
	readonly Dictionary<TrackerTargetType, bool[]> _buttons = new Dictionary<TrackerTargetType, bool[]>();

	#region Host side
	public void SetTrackerTargetWorldPose(TrackerTargetType target, Matrix4x4 pose) { _poses[target] = pose; }
	public void SetTrackerTargetButtonPressed(TrackerTargetType target, int button, bool pressed) { Buttons(target)[button] = pressed; }
	#endregion

	bool[] Buttons(TrackerTargetType target)
	{
		if (!_buttons.TryGetValue(target, out bool[] b)) _buttons[target] = b = new bool[4];
		return b;
	}

	public Matrix4x4 GetTrackerTargetWorldPose(TrackerTargetType target)
	{
		return _poses.TryGetValue(target, out Matrix4x4 m) ? m : Matrix4x4.identity;
	}
	public bool IsTrackerTargetButtonPressed(TrackerTargetType target, int button) { return Buttons(target)[button]; }

	/// <summary>The eyes sit half the pupil distance to either side of the head position.</summary>
	public Vector3 GetEyePosition(Eye eye)
	{
		float half = interPupillaryDistance * 0.5f;
		switch (eye)
		{
			case Eye.Left: return headPosition + new Vector3(-half, 0, 0);
			case Eye.Right: return headPosition + new Vector3(half, 0, 0);
			default: return headPosition;
		}
	}
	public bool AreEyesSwapped() { return eyesSwapped; }

	public void SetWorldScale(float scale) { worldScale = scale; }
	public float GetWorldScale() { return worldScale; }
	public void SetFieldOfViewScale(float scale) { fieldOfViewScale = scale; }
	public float GetFieldOfViewScale() { return fieldOfViewScale; }
	public void SetStereoLevel(float level) { stereoLevel = level; }
	public float GetStereoLevel() { return stereoLevel; }
	public void SetFarClip(float clip) { farClip = clip; }
	public float GetFarClip() { return farClip; }

	public void SetStylusLedEnabled(bool enabled) { stylusLedEnabled = enabled; }
	public void SetStylusLedColor(StylusLedColor color) { stylusLedColor = color; }
	public void SetStylusVibrationEnabled(bool enabled) { stylusVibrationEnabled = enabled; }
	public void SetStylusVibrationOnPeriod(float seconds) { stylusVibrationOnPeriod = seconds; }
	public void SetStylusVibrationOffPeriod(float seconds) { stylusVibrationOffPeriod = seconds; }
	public void SetStylusVibrationRepeatCount(int count) { stylusVibrationRepeatCount = count; }
	public void StartStylusVibration() { stylusVibrating = stylusVibrationEnabled; }
	public void StopStylusVibration() { stylusVibrating = false; }
}
