/*
 * Base of the stylus tools. A tool has a name, the stylus buttons that work it and the objects in
 * its focus; it reads the scene's stylus selector. ToolBegin, ToolStay and ToolEnd send
 * On<ToolName>Begin, On<ToolName>Stay and On<ToolName>End to the objects in focus.
 * SnappedHoverPoint is the selector's hover point, or with facet snapping and objects in focus,
 * the nearest corner of their meshes' facets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZSStylusTool : MonoBehaviour
{
    public string ToolName = "ZSStylusTool";
    public int[] _toolButtons = { 0 };
    public bool _useFacetSnapping;

    protected ZSStylusSelector _stylusSelector;
    protected List<GameObject> _focusObjects = new List<GameObject>();

    protected void Update()
    {
        if (_stylusSelector == null)
        {
            _stylusSelector = (ZSStylusSelector)FindObjectOfType(typeof(ZSStylusSelector));
        }
    }

    public Vector3 SnappedHoverPoint
    {
        get
        {
            Vector3 hoverPoint = _stylusSelector.HoverPoint;
            if (!_useFacetSnapping)
            {
                return hoverPoint;
            }

            Vector3 snapped = hoverPoint;
            float best = Mathf.Infinity;
            foreach (var focusObject in _focusObjects)
            {
                var meshFilter = focusObject != null ? focusObject.GetComponent<MeshFilter>() : null;
                if (meshFilter == null || meshFilter.sharedMesh == null)
                {
                    continue;
                }
                foreach (var vertex in meshFilter.sharedMesh.vertices)
                {
                    Vector3 corner = focusObject.transform.TransformPoint(vertex);
                    float distance = Vector3.Distance(corner, hoverPoint);
                    if (distance < best)
                    {
                        best = distance;
                        snapped = corner;
                    }
                }
            }
            return snapped;
        }
    }

    protected void ToolBegin() { SendToFocus("Begin"); }
    protected void ToolStay() { SendToFocus("Stay"); }
    protected void ToolEnd() { SendToFocus("End"); }

    void SendToFocus(string phase)
    {
        foreach (var focusObject in _focusObjects.ToArray())
        {
            if (focusObject != null)
            {
                focusObject.SendMessage("On" + ToolName + phase, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
