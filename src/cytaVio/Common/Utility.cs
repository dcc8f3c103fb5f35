/*
 * Helpers shared by the cytaVio components.
 */
namespace cytaVio.Common
{
  using UnityEngine;

  public static class Utility
  {
    /// <summary>
    /// The point at infinity in this direction: each non-zero component becomes an infinity of
    /// its sign, and a zero component stays zero.
    /// </summary>
    public static Vector3 MakeInfinite(this Vector3 direction)
    {
      return new Vector3(Infinite(direction.x), Infinite(direction.y), Infinite(direction.z));
    }

    static float Infinite(float value)
    {
      return value == 0.0f ? 0.0f : value * float.PositiveInfinity;
    }
  }
}
