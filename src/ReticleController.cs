/*
 * Spins the reticle every frame and shrinks it while time is frozen or a credits object exists.
 */
using UnityEngine;

public class ReticleController : MonoBehaviour {

	private float timeScale;

	// Use this for initialization
	void Start () {
		timeScale = Time.timeScale;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3 (0, 8, 0));
		// Size is only re-checked when timeScale changes, not on every frame.
		if (Time.timeScale != timeScale) {
			timeScale = Time.timeScale;
			if (timeScale == 0f || GameObject.FindGameObjectWithTag ("credits")!=null) {
				transform.localScale = new Vector3(.35f, .35f, .35f);
			} else {
				transform.localScale = new Vector3 (1, 1, 1);
			}
		}
	}
}
