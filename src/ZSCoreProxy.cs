/*
 * Properties named as ZSCoreState's fields that read and set those settings on the scene's core
 * (the ZSCore component of the object named "ZSCore").
 */
using UnityEngine;

public class ZSCoreProxy : ZSUMonoBehavior
{
  private ZSCore _core;

  private ZSCore Core
  {
    get
    {
      if (_core == null)
        _core = GameObject.Find("ZSCore").GetComponent<ZSCore>();
      return _core;
    }
  }

  public float WorldScale { get { return Core.GetWorldScale(); } set { Core.SetWorldScale(value); } }
  public float FieldOfViewScale { get { return Core.GetFieldOfViewScale(); } set { Core.SetFieldOfViewScale(value); } }
  public float StereoLevel { get { return Core.GetStereoLevel(); } set { Core.SetStereoLevel(value); } }
  public float FarClip { get { return Core.GetFarClip(); } set { Core.SetFarClip(value); } }
}
