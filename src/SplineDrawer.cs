/*
 * The scene's spline: its knots, in order, and the knot currently selected.
 */
using UnityEngine;

public class SplineDrawer : MonoBehaviour
{
    public Transform[] Knots = new Transform[0];

    public int CurrentlySelectedKnotIndex { get; private set; }
    public int CurrentSplineKnotCount { get { return Knots.Length; } }

    public static SplineDrawer GetInstance()
    {
        return (SplineDrawer)FindObjectOfType(typeof(SplineDrawer));
    }

    public Vector3 GetKnotPosition(int index)
    {
        return Knots[index].position;
    }

    /// <summary>
    /// Selects the knot closest to the point, if one lies within the radius.
    /// </summary>
    public bool SelectClosestKnot(Vector3 point, float radius)
    {
        int closest = -1;
        float best = radius;
        for (int i = 0; i < Knots.Length; i++)
        {
            float distance = Vector3.Distance(Knots[i].position, point);
            if (distance <= best)
            {
                best = distance;
                closest = i;
            }
        }
        if (closest < 0)
        {
            return false;
        }
        CurrentlySelectedKnotIndex = closest;
        return true;
    }
}
