/*
 * Helpers shared by the cytaVio components: points at infinity, extruded snap faces, rotations
 * along a spline, the bounds of an object, and property animations.
 */
namespace cytaVio.Common
{
  using System;
  using System.Linq;
  using System.Reflection;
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

    /// <summary>
    /// A prism: the polygon, given in the XZ plane, and its copy raised by height along Y.
    /// </summary>
    public static Mesh extrudePolygon(Vector2[] polygon, float height)
    {
      var mesh = new Mesh();
      mesh.vertices = polygon.Select(p => new Vector3(p.x, 0.0f, p.y))
        .Concat(polygon.Select(p => new Vector3(p.x, height, p.y))).ToArray();
      mesh.RecalculateBounds();
      return mesh;
    }

    /// <summary>
    /// At each knot, the rotation that looks toward the next knot (the last keeps the direction
    /// it came from), with the given up.
    /// </summary>
    public static Quaternion[] ComputeSplineRotations(Vector3[] knots, Vector3 up)
    {
      var rotations = new Quaternion[knots.Length];
      for (int i = 0; i < knots.Length; i++)
      {
        Vector3 direction = i + 1 < knots.Length ? knots[i + 1] - knots[i] : (i > 0 ? knots[i] - knots[i - 1] : Vector3.forward);
        rotations[i] = Quaternion.LookRotation(direction, up);
      }
      return rotations;
    }

    /// <summary>
    /// The world bounds of the object's renderers, and its children's when asked; an object with
    /// none gives empty bounds at its position.
    /// </summary>
    public static Bounds ComputeBounds(this Transform transform, bool includeChildren)
    {
      var renderers = includeChildren ? transform.GetComponentsInChildren<Renderer>() : transform.GetComponents<Renderer>();
      if (renderers.Length == 0)
      {
        return new Bounds(transform.position, Vector3.zero);
      }
      Bounds bounds = renderers[0].bounds;
      foreach (var renderer in renderers)
      {
        bounds.Encapsulate(renderer.bounds);
      }
      return bounds;
    }

    /// <summary>
    /// Moves the named property from its value through each of the values in turn, the given
    /// seconds each, and plays the object's animation meanwhile; stopping that animation stops
    /// this too.
    /// </summary>
    public static void AnimateTo<TComponent, TValue>(this TComponent component, string propertyName, TValue[] values, float secondsPerValue)
      where TComponent : Component
    {
      if (component.animation != null)
      {
        component.animation.Play();
      }
      var animator = component.gameObject.AddComponent<PropertyAnimator>();
      animator.Target = component;
      animator.Property = typeof(TComponent).GetProperty(propertyName);
      animator.Values = values.Cast<object>().ToArray();
      animator.SecondsPerValue = secondsPerValue;
      animator.From = animator.Property.GetValue(component, null);
    }
  }

  /// <summary>
  /// Runs one AnimateTo: interpolates a property on game time and goes away when done or stopped.
  /// </summary>
  public class PropertyAnimator : MonoBehaviour
  {
    public Component Target;
    public PropertyInfo Property;
    public object[] Values;
    public object From;
    public float SecondsPerValue;
    float _time;

    void Update()
    {
      if (Target == null || (animation != null && !animation.isPlaying))
      {
        Destroy(this);
        return;
      }
      _time += Time.deltaTime;
      int index = SecondsPerValue > 0.0f ? (int)(_time / SecondsPerValue) : Values.Length;
      if (index >= Values.Length)
      {
        Property.SetValue(Target, Values[Values.Length - 1], null);
        Destroy(this);
        return;
      }
      object from = index == 0 ? From : Values[index - 1];
      float t = (_time - index * SecondsPerValue) / SecondsPerValue;
      Property.SetValue(Target, Interpolate(from, Values[index], t), null);
    }

    static object Interpolate(object from, object to, float t)
    {
      if (from is Quaternion)
        return Quaternion.Slerp((Quaternion)from, (Quaternion)to, t);
      if (from is Vector3)
        return Vector3.Lerp((Vector3)from, (Vector3)to, t);
      if (from is float)
        return Mathf.Lerp((float)from, (float)to, t);
      return t < 1.0f ? from : to;
    }
  }
}
