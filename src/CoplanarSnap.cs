/*
 * Keeps a dragged object sliding flat against a mate surface. On first start, a snap point without
 * a collider gets a convex mesh collider extruded from Polygon. Then, on every frame the mate's
 * collider stays in contact and a snapped object is set, OnTriggerStay turns the snapped object so
 * that the snap point's up axis faces against the mate's up axis. It also moves the object onto
 * the mate's plane while keeping its offset within that plane.
 */
using UnityEngine;
using cytaVio.Common;

/// <summary>
/// CoplanarSnap extends Snap.cs and constrains SnappedObject to slide along the surface of an attached SnapMateObject.
/// </summary>
public class CoplanarSnap : Snap
{
    #region MonoBehaviour Methods
    protected void Start()
    {
        // Skips setup when already initialized, so a second collider is never added.
        if (_isInitialized)
        {
            return;
        }

        if (collider == null)
        {
            // Add an extruded convex mesh collider if one's not present.
            MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();

            // Adjust the extrusion amount by the inverse scaled on the normal of the ObjectSnap.
            float extrudeScale = Mathf.Abs(1 / Vector3.Dot(transform.localScale, transform.localRotation * Vector3.up));
            meshCollider.convex = true;
            meshCollider.sharedMesh = Utility.extrudePolygon(Polygon, snapMargin * extrudeScale);
        }

        _isInitialized = true;
    }

    protected void OnTriggerStay(Collider collider)
    {
        // Make sure the collider involved is the SnapMateObject.
        // Also, the SnappedObject may not exist (have not yet been set).
        if (collider.gameObject != mateObject || snapObject == null) 
        {
            return;
        }

        GameObject proxyObject = objectResolver(gameObject); // Get the object that represents this ObjectSnap.
        // This rotation takes the snap point's up axis to the opposite of the mate's up axis and
        // is applied on top of the proxy's current rotation.
        Quaternion rotationOffset = Quaternion.FromToRotation(transform.up, -mateObject.transform.up);

        // Align the rotation of the SnappedObject to the SnapObject with the normal of SnapMateObject. 
        snapObject.transform.rotation = rotationOffset * proxyObject.transform.rotation;

        // Get the position of this snap point after the rotation.
        // From this position, the offset between the SnapObject and the SnappedObject is then subtracted. 
        // What we're left with is the position of the SnappedObject. 
        Vector3 scopedPosition = proxyObject.transform.position + snapObject.transform.rotation * Quaternion.Inverse(proxyObject.transform.rotation) * (transform.position - proxyObject.transform.position);
            
        // Take only the planar (two-dimensional) component of the snappedObject distance vector.
        Vector3 snapDistance  = scopedPosition - transform.position;
        // Removing the projection onto the mate's normal leaves only the in-plane part of the
        // shift that the rotation gave the snap point.
        Vector3 planeOffset = snapDistance - Vector3.Project(snapDistance, -mateObject.transform.up);

        // Take only the normal (one-dimensional) component of the snap matedistance vector.
        Vector3 mateDistance  = mateObject.transform.position - scopedPosition;
        // This is how far, along the mate's normal, the rotated snap point lies from the mate's
        // origin. Adding it places the snap point on the mate's plane, and subtracting planeOffset
        // cancels the in-plane shift caused by the rotation.
        Vector3 normalOffset = Vector3.Project(mateDistance, -mateObject.transform.up);

        // We create the new CoplanarSnap's position by using its scoped position and removing from it the difference between
        // this object and the attached object. This gives us the object's proper center position.
        snapObject.transform.position = proxyObject.transform.position + normalOffset - planeOffset;
    }
    #endregion MonoBehaviour Methods
}
