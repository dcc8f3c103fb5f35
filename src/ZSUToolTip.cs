/*
 * On every update, shows its own control only while the target control's visualization state is
 * Hover. The same object needs a ZSUFrameworkControlProxy, and TargetProxy must be set before
 * Start.
 */
using UnityEngine;

public class ZSUToolTip : ZSUMonoBehavior
{
	public ZSUFrameworkControlProxy TargetProxy;
	
	protected cytaVio.UI.FrameworkControl _control;
	protected cytaVio.UI.FrameworkControl _target;
	
	#region Script Life-Cycle Management
	protected override void OnScriptStart()
	{
		base.OnScriptStart();
		_control = gameObject.GetComponent<ZSUFrameworkControlProxy>().FrameworkControl;
		_target = TargetProxy.FrameworkControl;
	}
	
	protected override void OnScriptUpdate()
	{
		base.OnScriptUpdate();
		_control.Visible = (_target.VisualizationState == "Hover");
	}
	#endregion
}
