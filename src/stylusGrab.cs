/*
 * Tracks the zSpace stylus. Each frame it places a tip model, draws a pointer line to whatever the
 * forward ray hits or to maxDistance, and moves a marker ball there. While button 0 is held, the
 * rigidbody under the ray is grabbed. Update computes the hold point tpos and the object position
 * cpos, and FixedUpdate pulls the object toward tpos with a spring-damper force. Start configures
 * view scale, world scale and stereo on ZSCore.
 */
using UnityEngine;

public class stylusGrab : MonoBehaviour {

	public bool canGrab = true;
	public float grabForce = 50.0f;
	public float grabDampeningFactor = 5.0f;
	public float pushOutAmount = 0.2f;
	public float maxDistance = 300.0f;

	public GameObject stylusTip;
	public GameObject stylusPoint;

	public bool shouldVibrate;

	ZSCore core;
	myStylus stylus;

	//used for picking a object up
	Rigidbody obj = null;
	/// <summary>
	/// The grab distance from the stylus, fixed at the moment of grabbing.
	/// </summary>
	float tdis;
	Vector3 tpos, cpos;


	// Use this for initialization
	void Start () {
        core = (ZSCore)FindObjectOfType(typeof(ZSCore));
        stylus = (myStylus)FindObjectOfType(typeof(myStylus));
        core.SetFieldOfViewScale(1);
        core.SetWorldScale(10);
        core.SetStereoLevel(1);
	}
	
	// Update is called once per frame
	void Update () {
		//Position the stylus tip
		if (stylusTip != null) {
			stylusTip.transform.rotation = stylus.stylusRotation;
			stylusTip.transform.Rotate(new Vector3(90,0,0));
			stylusTip.transform.position = stylus.stylusPosition;
		}
		// Takes the second LineRenderer found in this object and its children, so at least two
		// must exist.
		LineRenderer spin = gameObject.GetComponentsInChildren<LineRenderer>()[1];
		if (spin != null) {
			spin.SetPosition(0,stylus.stylusPosition);
		}
		//Make the ball next to the grabbing stylus
		RaycastHit hb;
		if (Physics.Raycast(stylus.stylusPosition,stylus.stylusForward,out hb,maxDistance)) {
			if (stylusPoint != null) {
				// The ball sits just off the hit surface, pushed pushOutAmount along the surface
				// normal.
				stylusPoint.transform.position = hb.point + pushOutAmount * hb.normal;
			}
			if (spin != null) {
				spin.SetPosition(1,hb.point);
			}
		} 
		else {
			if (stylusPoint != null) {
				stylusPoint.transform.position = stylus.stylusPosition + stylus.stylusForward * maxDistance;
			}
			if (spin != null) {
				spin.SetPosition(1, (stylus.stylusPosition + stylus.stylusForward * maxDistance));
			}
		}

		GameObject go = null;
		// When the ray misses, hb keeps its default value with no collider, so go stays null.
		if (hb.collider && hb.collider.transform.parent) {
			go = hb.collider.transform.parent.gameObject;
		}


		// grab
		if (stylus.buttons[0] && Time.timeScale != 0 && canGrab) {
			// The grab rejects kinematic bodies, projectiles, motherships on the collider or its
			// parent, and deathRay objects.
			if (hb.rigidbody != null && hb.rigidbody.isKinematic == false &&
				hb.collider.tag != "Projectile" && hb.collider.gameObject.GetComponent<MothershipBehavior>() == false) {
					bool ms = false, dr = false;
					if (go && go.GetComponent<MothershipBehavior>()) {
						ms = true;
					}
					if (hb.collider.GetComponent<deathRay>()) {
						dr = true;
					}

					// The first grabbed object is kept for as long as the button stays held; no
					// other object replaces it.
					if (!ms && !dr && obj == null) {
						obj = hb.rigidbody;
						tdis = Vector3.Distance(hb.collider.transform.position,stylus.stylusPosition);
					}
			}
		}
		else {
			// Releasing the button, pausing time, or disabling canGrab drops the object.
			obj = null;
		}

		LineRenderer lr = gameObject.GetComponent<LineRenderer>();
		if (obj != null) {
			// The hold point stays tdis along the stylus direction, so the object swings with the
			// stylus.
			tpos = stylus.stylusPosition + stylus.stylusForward * tdis;
			cpos = obj.position;
			if (lr!=null) {
				lr.SetWidth(1,1);
				lr.SetPosition(0,cpos);
				lr.SetPosition(1,stylus.stylusPosition);
			}

			if (shouldVibrate) {
				core.StartStylusVibration();
			}
		} 
		else {
			if (lr!=null) {
				lr.SetWidth(0,0);
			}

			if (shouldVibrate) {
				core.StopStylusVibration();
			}
		}
	}

	void FixedUpdate() {
		if (obj != null) {
			// Scaling the force by mass gives every body the same pull. For example, 2 units off
			// with grabForce 50 is 100 units per second squared before damping.
			obj.AddForce((tpos-cpos) * grabForce * obj.mass - obj.velocity * obj.mass * grabDampeningFactor);
		}
	}
}
