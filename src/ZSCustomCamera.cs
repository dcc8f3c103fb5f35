/*
 * Start looks up the object named "ZSCore" and keeps its core component. Each frame, OnPreCull
 * reads the center and per-eye positions from the core and sets the core's far clip. It then
 * forwards OnPreCull upward, moves this camera, and copies the parent camera's projection with
 * altered off-axis, scale and depth terms. Finally it raises a plugin event for its eye.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ZSCustomCamera : MonoBehaviour
{
	// Import ZSUnityPlugin functions
	[DllImport ("ZSUnityPlugin")] private static extern void	zsup_setStereoLevel([In] float stereoLevel);
	[DllImport ("ZSUnityPlugin")] private static extern float	zsup_getStereoLevel();
	[DllImport ("ZSUnityPlugin")] private static extern void	zsup_setFieldOfViewScale([In] float fieldOfViewScale);
	[DllImport ("ZSUnityPlugin")] private static extern float	zsup_getFieldOfViewScale();
	[DllImport ("ZSUnityPlugin")] private static extern void	zsup_setZeroParallaxOffset([In] float zeroParallaxOffset);
	[DllImport ("ZSUnityPlugin")] private static extern float	zsup_getZeroParallaxOffset();
	[DllImport ("ZSUnityPlugin")] private static extern void	zsup_setNearClip([In] float nearClip);
	[DllImport ("ZSUnityPlugin")] private static extern float	zsup_getNearClip();
	[DllImport ("ZSUnityPlugin")] private static extern void	zsup_setFarClip([In] float farClip);
	[DllImport ("ZSUnityPlugin")] private static extern float	zsup_getFarClip();
	[DllImport ("ZSUnityPlugin")] private static extern void	zsup_getViewMatrix([In] int eye, [Out] float[] viewMatrix);
	[DllImport ("ZSUnityPlugin")] private static extern void	zsup_getProjectionMatrix([In] int eye, [Out] float[] projectionMatrix);
	
	/// <summary>
	/// These distances and zOffset are in unscaled units; they are added to the center eye's z and
	/// multiplied by the core's world scale only when applied.
	/// </summary>
	public float maxDistance = 2.0f;
	public float switchDistance = 0.8f;
	public float zOffset = 0.2f;
	
	public ZSCore.Eye m_eye;
	
	/// <summary>
	/// Stays null when no "ZSCore" object exists, and then OnPreCull only raises the plugin event.
	/// </summary>
	ZSCore _core;
	
	// Use this for initialization
	void Start () 
	{
		GameObject coreObject = GameObject.Find ("ZSCore");
		
		if (coreObject != null)
			_core = coreObject.GetComponent<ZSCore> ();
	}
	
	//Compute offset projection
	private void OnPreCull()
	{
		if (_core != null)
		{
			//Begin Projection Offset
			
			//Use custom far clip plane
			Vector3 centerOfEyesPosition = _core.GetEyePosition (ZSCore.Eye.Center);
			
			float zmax = maxDistance + centerOfEyesPosition.z;
			float switchDistanceZ = switchDistance + centerOfEyesPosition.z;
			
			// The core's far clip is set before OnPreCull is forwarded to the parent and its
			// ancestors.
			_core.SetFarClip (switchDistanceZ);
			
			// Call change projection matrix here, this is called after ZSCore computes its center eye projection offset to get the mid-eye offset
			transform.parent.gameObject.SendMessageUpwards ("OnPreCull");
			
			ZSCore.Eye m_eyeLocal;
			
			//Check whether the eyes are swapped and if so invert the LEFT and RIGHT eyes, efectively swapping the viewports
			if( _core.AreEyesSwapped() ) 
				m_eyeLocal = (m_eye == ZSCore.Eye.Left) ? ZSCore.Eye.Right : (m_eye == ZSCore.Eye.Right) ? ZSCore.Eye.Left : m_eye;
			else
				m_eyeLocal = m_eye;
				
			Vector3 eyePosition = _core.GetEyePosition (m_eyeLocal);
			Vector3 distVector = eyePosition - centerOfEyesPosition;
			
			distVector.z *= -1;
			
			float zminOriginal = switchDistanceZ - distVector.z;
			
			// Example: with center z 0 and an eye 0.03 to the right, switchDistanceZ is 0.8 and
			// zmax is 2, so the offset is (-0.012, 0, 0.2) and zmin becomes 0.6.
			Vector3 localProjectionOffset = -distVector*switchDistanceZ/zmax;
			localProjectionOffset.z += zOffset;
			
			distVector += localProjectionOffset;
			
			//Move camera by distance vector in local coordinates
			transform.localPosition = localProjectionOffset*_core.GetWorldScale();
			
			float zmin = switchDistanceZ - distVector.z;
			float zminCorrected = _core.m_currentCamera.camera.farClipPlane/_core.GetWorldScale() - distVector.z;
			
			//Get Projection Matrix
			Matrix4x4 projectionMatrix = transform.parent.camera.projectionMatrix;
			
			// With the example's z offset of 0.2 and zminOriginal of 0.8, the focal terms scale by
			// 0.75.
			projectionMatrix[0, 2] = projectionMatrix[0, 2] - projectionMatrix[0, 0]*localProjectionOffset.x/(zminOriginal);
			projectionMatrix[1, 2] = projectionMatrix[1, 2] - projectionMatrix[1, 1]*localProjectionOffset.y/(zminOriginal); 
			projectionMatrix[0, 0] = projectionMatrix[0, 0]*(1 - localProjectionOffset.z/(zminOriginal));
			projectionMatrix[1, 1] = projectionMatrix[1, 1]*(1 - localProjectionOffset.z/(zminOriginal));
			
			// Depth terms use zmin as near and zminCorrected as far; [2,3] is multiplied by world
			// scale to match the scaled clip planes below.
			projectionMatrix [2, 2] = -(zminCorrected + zmin) / (zminCorrected - zmin);
			projectionMatrix [2, 3] = -(2 * zminCorrected * zmin) / (zminCorrected - zmin) * _core.GetWorldScale();
			
			camera.projectionMatrix = projectionMatrix;
			
			camera.nearClipPlane = zmin * _core.GetWorldScale();
			camera.farClipPlane = zminCorrected * _core.GetWorldScale();
		}
		
		// Left sends event 0 and Right sends event 1; any other eye sends none.
		if (m_eye == ZSCore.Eye.Left)
		{
			GL.IssuePluginEvent(0);
		}
		else if (m_eye == ZSCore.Eye.Right)
		{
			GL.IssuePluginEvent(1);
		}
	}
}
