/*
 * Picks the camera body's material from two flags, whether it is selected and whether its
 * spotlight is on, and shows the canopy only while the stylus hovers over it. The cytaVio handlers
 * set the selection flag, and the L key flips the light. Both then call RefreshSelectionState.
 * Starting a drag stops any running animation. Ending a drag near a spline knot animates the
 * camera's local rotation and position through the knots from that knot to the last one.
 */
using UnityEngine;
using cytaVio.Common;

public class PipCamera : MonoBehaviour
{
    /// <summary>
    /// Its enabled state is one of the two inputs to the body material, and Update does nothing
    /// while it is unassigned.
    /// </summary>
    public Light SpotLight;
    public GameObject Canopy;
    public float FlySpeed = 0.2f;
    public Renderer BodyRenderer;
    public Material PlainMaterial;
    public Material SelectedMaterial;
    public Material LitMaterial;
    public Material LitAndSelectedMaterial;
    /// <summary>
    /// Set only by OnSelected and OnDeselected; it is the other input to RefreshSelectionState.
    /// </summary>
    protected bool _isSelected;

    #region Unity Methods
    private void OnEnable()
    {
        // The canopy starts hidden each time the component is enabled, the same state as after the
        // stylus leaves.
        OnUnhovered();
    }

    private void Update()
    {
        if (SpotLight == null)
        {
            return;
        }


        if (Input.GetKeyDown(KeyCode.L))
        {
            SpotLight.enabled = !SpotLight.enabled;
            // The material is refreshed right away because the lit flag decides which of the four
            // materials applies.
            RefreshSelectionState();
        }


    }
    #endregion Unity Methods

    /// <summary>
    /// Each of the four combinations of selected and lit maps to exactly one material; for example,
    /// selected with the light off gives SelectedMaterial.
    /// </summary>
    private void RefreshSelectionState()
    {
        // With no spotlight assigned the light counts as off.
        bool lit = SpotLight != null && SpotLight.enabled;
        if (!_isSelected && !lit)
        {
            BodyRenderer.material = PlainMaterial;
        }
        else if (_isSelected && !lit)
        {
            BodyRenderer.material = SelectedMaterial;
        }
        else if (!_isSelected && lit)
        {
            BodyRenderer.material = LitMaterial;
        }
        else if (_isSelected && lit)
        {
            BodyRenderer.material = LitAndSelectedMaterial;
        }
    }

    #region cytaVio Handlers


    private void OnZSDragToolBegin()
    {
        // Stop any running animation while the camera is being dragged,
        // so that its self-rotation does not interfere with the drag.

        if (animation != null)
        {
            animation.Stop();
        }
    }

    /// <summary>
    /// When the drag ends close to a knot of the current spline, the camera flies along
    /// the spline from that knot to its end.
    /// </summary>
    private void OnZSDragToolEnd()
    {
        // We need to compute the Bounds of the object so that the bounding box can encompass whatever rotation the
        // object may have
        var objectBounds = gameObject.transform.ComputeBounds(true);

        var splineDrawer = SplineDrawer.GetInstance();

        // The search radius is the half-diagonal of the bounds, so a larger or rotated model
        // catches knots from farther away; the flight starts only when a knot is reported as
        // selected.
        bool selectedSpline = splineDrawer.SelectClosestKnot(objectBounds.center, objectBounds.extents.magnitude);

        if (selectedSpline)
        {
            int splineStart = splineDrawer.CurrentlySelectedKnotIndex;

            // The array runs from the selected knot through the last one; with 10 knots and a
            // start index of 3 it holds 7 positions, for knots 3 to 9.
            var knotPos = new Vector3[splineDrawer.CurrentSplineKnotCount - splineStart];
            for (int i = 0; i < knotPos.Length; i++)
            {
                knotPos[i] = splineDrawer.GetKnotPosition(splineStart + i);
                // Positions are moved into the parent's space because the animation drives
                // localPosition; without a parent, world and local coordinates coincide.
                if (transform.parent != null)
                    knotPos[i] = transform.parent.InverseTransformPoint(knotPos[i]);
            }

            // The step per knot is divided by the number of knots, so that FlySpeed
            // governs the whole flight regardless of spline length.

            var rotations = Utility.ComputeSplineRotations(knotPos, transform.up);
            
            // With FlySpeed 0.2 and 5 knots this gives 1 / 0.2 / 5 = 1 per knot.
            float unitSplinePos = 1f / FlySpeed / knotPos.Length;

            // Rotations and positions use the same per-knot step, so the orientation stays in step
            // with each knot.
            transform.AnimateTo<Transform, Quaternion>("localRotation", rotations, unitSplinePos);
            transform.AnimateTo<Transform, Vector3>("localPosition", knotPos, unitSplinePos);
        }
    }

    /// <summary>
    /// Custom handler specific to the PipCamera class for determining when the stylus has entered the object.
    /// </summary>
    private void OnHovered()
    {
        Canopy.SetActiveRecursively(true);
    }

    /// <summary>
    /// Custom handler specific to the PipCamera class for determining when the stylus has left the object.
    /// </summary>
    private void OnUnhovered()
    {
        Canopy.SetActiveRecursively(false);
    }

    /// <summary>
    /// Called when the object is selected; updates the body material.
    /// </summary>
    private void OnSelected()
    {
        _isSelected = true;
        RefreshSelectionState();
    }


    /// <summary>
    /// Called when the object is deselected; updates the body material.
    /// </summary>
    private void OnDeselected()
    {
        _isSelected = false;
        RefreshSelectionState();
    }
    #endregion cytaVio Handlers
}
