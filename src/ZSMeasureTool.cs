/*
 * Turns stylus button presses into points on a single Measurement object that every widget shares.
 * Start hands each widget that object. Update then reacts, frame by frame, to button down, held
 * and up. In linear mode, a press sets the start point, holding tracks the end point, and release
 * hides the widgets and clears both points. In angular mode, the first press sets a corner point
 * that stays in place. Later presses measure from that corner, and a release close to the start
 * point moves the corner there. A zero vector marks a point as not set.
 */
using System.Linq;
using UnityEngine;
using cytaVio.Common;

/// <summary>
/// Custom cytaVio tool that demonstrates usage of the Stylus.
/// In this example, a tool is created that measures the distance between two points, either linear, or angular.  
/// </summary>
[RequireComponent(typeof(ZSStylusShape))]
public class ZSMeasureTool : ZSStylusTool
{
    /// <summary>
    /// All widgets reference the one Measurement instance set in Start, so updates made here are
    /// visible to them directly.
    /// </summary>
    public ZSMeasureWidget[] _widgets;
    /// <summary>
    /// Copied into the shared measurement once, in Start.
    /// </summary>
    public bool _isAngular;
    public ZSMeasureWidget.Measurement _measurement = new ZSMeasureWidget.Measurement();

    void Start()
    {
        ToolName = "ZSMeasureTool";
        _measurement._isAngular = _isAngular;

        foreach (var widget in _widgets)
        {
            widget._measurement = _measurement;
        }

    }

    void Update()
    {
        base.Update();

        var hoverPosition = SnappedHoverPoint;

        // Aggregate ORs the state over every configured tool button, so any of them counts; an
        // empty button list yields false.
        bool isDown = _toolButtons.Aggregate(false, 
                                               (bool isPressed, int buttonId) => isPressed | _stylusSelector.GetButtonDown(buttonId));
        if (isDown)
        {


            // With facet snapping, the hovered object is kept in _focusObjects for the length of
            // the press, and release clears it.
            if (_useFacetSnapping && _stylusSelector.HoverObject != null)
            {
                _focusObjects.Add(_stylusSelector.HoverObject);
            }


            if (_measurement._isAngular)
            {
                // When no corner is set yet, this press only places the corner and shows the
                // widgets; no measurement begins.
                if (_measurement._cornerPoint == Vector3.zero)
                {
                    _measurement._cornerPoint = hoverPosition;
                    foreach (var widget in _widgets)
                    {
                        widget.gameObject.SetActiveRecursively(true);
                    }
                }
                else
                {
                    _measurement._startPoint = hoverPosition;
                    ToolBegin();
                }
            }
            else
            {
                _measurement._startPoint = hoverPosition;
                foreach (var widget in _widgets)
                {
                    widget.gameObject.SetActiveRecursively(true);
                }
                ToolBegin();
            }
        }

        bool isHeld = _toolButtons.Aggregate(false,
                                                (bool isPressed, int buttonId) => isPressed | _stylusSelector.GetButton(buttonId));
        if (isHeld)
        {
            // The end point is tracked only while a start exists, so the press that places the
            // corner records no end point.
            if (_measurement._startPoint != Vector3.zero)
            {
                _measurement._endPoint = hoverPosition;
            }

            ToolStay();
        }

        bool isUp = _toolButtons.Aggregate(false,
                                          (bool isPressed, int buttonId) => isPressed | _stylusSelector.GetButtonUp(buttonId));
        // A release does nothing unless a start point was set.
        if (isUp && _measurement._startPoint != Vector3.zero)
        {
            // Cleanup.
            ToolEnd();

            _focusObjects.Clear();

            if (_isAngular)
            {
                // A release within minDragDistance of the start counts as a click and moves the
                // corner to the current snapped point.
                if (Vector3.Distance(hoverPosition, _measurement._startPoint) < _stylusSelector.minDragDistance)
                {
                    _measurement._cornerPoint = SnappedHoverPoint;

                    foreach (var widget in _widgets)
                    {
                        widget.gameObject.SetActiveRecursively(true);
                    }

                    if (_useFacetSnapping && _stylusSelector.HoverObject != null)
                    {
                        _focusObjects.Add(_stylusSelector.HoverObject);
                    }

                }
            }
            else
            {
                foreach (var widget in _widgets)
                {
                    widget.gameObject.SetActiveRecursively(false);
                }
            }

            // Start and end are cleared, but in angular mode the corner is kept, so the next press
            // measures from the same corner.
            _measurement._startPoint = Vector3.zero;
            _measurement._endPoint = Vector3.zero;
        }
    }

    void OnDisable()
    {
        // Cleanup.
        foreach (var widget in _widgets)
        {
            if (widget != null)
            {
                widget.gameObject.SetActiveRecursively(false);
            }
        }
       
        // Clearing the corner as well means that, in angular mode, the first press after the tool
        // is re-enabled places a new corner.
        _measurement._cornerPoint  = Vector3.zero;
        _measurement._startPoint = Vector3.zero;
        _measurement._endPoint = Vector3.zero;
    }
}
