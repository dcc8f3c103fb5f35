/*
 * Base of the ZSU components: turns the engine's Awake, Start, Update, LateUpdate and OnDestroy
 * messages into the overridable OnScriptAwake, OnScriptStart, OnScriptUpdate, OnScriptLateUpdate
 * and OnScriptDestroy.
 */
using UnityEngine;

public class ZSUMonoBehavior : MonoBehaviour
{
	#region Script Life-Cycle Management
	void Awake() { OnScriptAwake(); }
	void Start() { OnScriptStart(); }
	void Update() { OnScriptUpdate(); }
	void LateUpdate() { OnScriptLateUpdate(); }
	void OnDestroy() { OnScriptDestroy(); }

	protected virtual void OnScriptAwake() { }
	protected virtual void OnScriptStart() { }
	protected virtual void OnScriptUpdate() { }
	protected virtual void OnScriptLateUpdate() { }
	protected virtual void OnScriptDestroy() { }
	#endregion
}
