/*
 * Base of the snap points. A snap point belongs to the object that objectResolver gives for it
 * (its parent, by default); while that object is dragged, snapObject is the dragged object, and
 * the snap takes it to mateObject once the mate comes within snapMargin. Polygon outlines a flat
 * snap's face in the snap point's XZ plane.
 */
using System;
using UnityEngine;

public class Snap : MonoBehaviour
{
    public float snapMargin = 0.05f;
    public Vector2[] Polygon;
    public GameObject mateObject;
    public GameObject snapObject;
    public Func<GameObject, GameObject> objectResolver = snapPoint => snapPoint.transform.parent != null ? snapPoint.transform.parent.gameObject : snapPoint;

    protected bool _isInitialized;
}
