/*
 * Rigidly attaches a dragged object to a mate object. On first start, a snap point without a
 * collider gets a sphere collider of radius snapMargin. While the mate's collider stays in contact
 * and a snapped object is set, each OnTriggerStay gives the snapped object an orientation in which
 * the snap point faces the mate. It then translates the object so that the snap point lands on the
 * mate's origin.
 */
using UnityEngine;
using cytaVio.Common;

/// <summary>
/// FixedSnap extends Snap.cs and attaches SnappedObject rigidly to an attached SnapMateObject, 
/// facing it and matching its position and orientation.
/// </summary>
public class FixedSnap : Snap
{
    #region MonoBehaviours
    protected void Start()
    {
        if (_isInitialized)
        {
            return;
        }

        if (collider == null)
        {
            // Add an sphere collider if one's not present.
            // The radius is the snap radius representing the area to allow snapping.
            SphereCollider sphereCollider = gameObject.AddComponent<SphereCollider>();
            // snapMargin sets the sphere's radius, which is how close the mate must come before
            // snapping is possible.
            sphereCollider.radius = snapMargin;
        }

        _isInitialized = true;
    }

    protected void OnTriggerStay(Collider collider)
    {

        if (collider.gameObject != mateObject || snapObject == null) // Make sure the collider involved is the _SnapMateObject. 
        {
            return;
        }

        // The resulting rotation is the mate's rotation, flipped, times the inverse of the snap
        // point's rotation, times the proxy's rotation; this gives the snap point the mate's
        // orientation turned around, whatever the snap point's offset from the proxy.
        GameObject proxyObject = objectResolver(gameObject); // Resolve the proxy object (this FixedSnap).
        // A half turn about Z reverses the up axis, so the snap point faces the mate instead of
        // sharing its direction.
        Quaternion rotationOffset = Quaternion.Euler(new Vector3(0f, 0f, 180f));

        // Align the rotation of the SnappedObject to the ObjectSnap with the rotation of SnapMateObject. 
        snapObject.transform.rotation = mateObject.transform.rotation * rotationOffset * Quaternion.Inverse(transform.rotation) * proxyObject.transform.rotation;

        // Get the position of this snap point after the rotation. 
        Vector3 scopedPosition = proxyObject.transform.position + snapObject.transform.rotation * Quaternion.Inverse(proxyObject.transform.rotation) * (transform.position - proxyObject.transform.position);
        
        // Take the distance between the snap point and the SnapMateObject.
        Vector3 mateDistance  = mateObject.transform.position - scopedPosition;
        
        // We create the new FixedSnap's position by using its scoped position and removing from it the difference between this object and the attached object. This gives us the object's proper center position.
        snapObject.transform.position = proxyObject.transform.position + mateDistance;
    }
    #endregion MonoBehaviours
}
