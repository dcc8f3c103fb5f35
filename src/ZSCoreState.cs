/*
 * The core's settings as plain fields: world scale, field-of-view scale, stereo level and far
 * clip. ZSCoreAnimationTarget animates them and ZSCoreProxy carries changes to the core.
 */
using UnityEngine;

public class ZSCoreState : ZSUMonoBehavior
{
  public float WorldScale = 1.0f;
  public float FieldOfViewScale = 1.0f;
  public float StereoLevel = 1.0f;
  public float FarClip = 1000.0f;
}
