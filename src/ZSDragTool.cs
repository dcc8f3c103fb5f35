/*
 * The drag tool: a press of a tool button over an object takes that object into focus, holds it
 * fixed to the stylus while the button is held, and lets go on release. For the length of the
 * drag the object's snaps have it as their snapped object. The pose is applied in FixedUpdate, so
 * that the snaps, which answer in the physics step after it, have the last word.
 */
using System.Linq;
using UnityEngine;

public class ZSDragTool : ZSStylusTool
{
    private GameObject _dragged;
    private Vector3 _localPosition;
    private Quaternion _localRotation;
    private ZSCore _core;

    void Start()
    {
        ToolName = "ZSDragTool";
        _core = GameObject.Find("ZSCore").GetComponent<ZSCore>();
    }

    void Update()
    {
        base.Update();

        bool isDown = _toolButtons.Any(button => _stylusSelector.GetButtonDown(button));
        bool isHeld = _toolButtons.Any(button => _stylusSelector.GetButton(button));
        bool isUp = _toolButtons.Any(button => _stylusSelector.GetButtonUp(button));

        if (isDown && _dragged == null && _stylusSelector.HoverObject != null)
        {
            _dragged = _stylusSelector.HoverObject;
            Vector3 stylusPosition;
            Quaternion stylusRotation;
            StylusPose(out stylusPosition, out stylusRotation);
            _localPosition = Quaternion.Inverse(stylusRotation) * (_dragged.transform.position - stylusPosition);
            _localRotation = Quaternion.Inverse(stylusRotation) * _dragged.transform.rotation;

            _focusObjects.Add(_dragged);
            SetSnappedObject(_dragged);
            ToolBegin();
        }
        else if (isHeld && _dragged != null)
        {
            ToolStay();
        }

        if (isUp && _dragged != null)
        {
            ToolEnd();
            SetSnappedObject(null);
            _focusObjects.Clear();
            _dragged = null;
        }
    }

    void FixedUpdate()
    {
        if (_dragged == null)
        {
            return;
        }
        Vector3 stylusPosition;
        Quaternion stylusRotation;
        StylusPose(out stylusPosition, out stylusRotation);
        _dragged.transform.position = stylusPosition + stylusRotation * _localPosition;
        _dragged.transform.rotation = stylusRotation * _localRotation;
    }

    void StylusPose(out Vector3 position, out Quaternion rotation)
    {
        Matrix4x4 pose = _core.GetTrackerTargetWorldPose(ZSCore.TrackerTargetType.Primary);
        position = pose.MultiplyPoint3x4(Vector3.zero);
        rotation = Quaternion.LookRotation(pose.MultiplyVector(Vector3.forward), pose.MultiplyVector(Vector3.up));
    }

    void SetSnappedObject(GameObject snapped)
    {
        foreach (var snap in _dragged.GetComponentsInChildren<Snap>())
        {
            snap.snapObject = snapped;
        }
    }
}
