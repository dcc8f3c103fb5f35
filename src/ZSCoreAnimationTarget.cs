/*
 * Forwards animated changes in this component's state fields to the sibling ZSCoreProxy. A hidden
 * ZSCoreState copy holds last frame's values. Each late update pushes only changed float, vector,
 * quaternion or colour fields to proxy properties of the same name.
 */
using UnityEngine;

[RequireComponent(typeof(ZSCoreProxy))]
public class ZSCoreAnimationTarget : ZSCoreState
{
  protected ZSCoreState     _oldState;
  protected ZSCoreProxy     _coreProxy;

  protected override void OnScriptAwake()
  {
    base.OnScriptAwake();
    
    // The snapshot starts with ZSCoreState defaults, so the first late update forwards any
    // matching field that differs from those defaults.
    _oldState = gameObject.AddComponent<ZSCoreState>();
    _oldState.hideFlags = HideFlags.HideInInspector | HideFlags.NotEditable;
    
    _coreProxy = GetComponent<ZSCoreProxy>();
  }

  protected override void OnScriptDestroy()
  {
    base.OnScriptDestroy();

    Destroy(_oldState);
  }

  protected override void OnScriptLateUpdate()
  {
    base.OnScriptLateUpdate();
    
    var iFields = typeof(ZSCoreState).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

    foreach (var iField in iFields)
    {
      var aNewValue = iField.GetValue(this);
      var aOldValue = iField.GetValue(_oldState);

      var aType = iField.FieldType;
      bool aIsOfVectoryType = (aType == typeof(float))
                           || (aType == typeof(Vector2))
                           || (aType == typeof(Vector3))
                           || (aType == typeof(Vector4))
                           || (aType == typeof(Quaternion))
                           || (aType == typeof(Color))
                           ;

      if (aIsOfVectoryType)
      {
        // Equals compares the boxed values by value, so 1.0f against 1.0f skips the proxy setter.
        if (!Equals(aNewValue, aOldValue))
          typeof(ZSCoreProxy).GetProperty(iField.Name).SetValue(_coreProxy, aNewValue, null);   
      }

      // Every field, forwarded or not, is copied so the next frame compares against this frame.
      iField.SetValue(_oldState, aNewValue);
    }
  }
}
