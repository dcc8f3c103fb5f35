/*
 * Declares the unit enums and the Measurement data class. ZSMeasureTool assigns one Measurement
 * instance to every widget, so all widgets read the same points.
 */
using UnityEngine;


/// <summary>
/// Widget that shares the current measurement of the ZSMeasureTool.
/// </summary>
public class ZSMeasureWidget : MonoBehaviour
{
    public enum DistanceUnit
    {
        Imperial = 0,
        Meters = 1,
    }

    public enum AngleUnit
    {
        Degrees = 0,
        Radians = 1,
    }

    public class Measurement
    {
        public bool _isAngular;
        public Vector3 _startPoint = Vector3.zero;
        public Vector3 _endPoint = Vector3.zero;
        public Vector3 _cornerPoint = Vector3.zero;
    }

    public Measurement _measurement;
}
