using UnityEngine;

public class FireWeapons : MonoBehaviour {

	public int m_fireButton = 1; // 1 corresponds to stylus button 1
	private myStylus stylus;
	public GameObject m_projectile;
	public float m_xRotation;

	// state
	private Vector3 spawnLocation; // Local position in space.
	private Vector3 direction;

	// flags to control rapid firing
	private bool pressed;
	private bool fired;

	// Use this for initialization
	void Awake () {
		stylus = (myStylus)FindObjectOfType(typeof(myStylus));
	}
	
	// Update is called once per frame
	void Update () {
		// check for reset
		if (!stylus.buttons[m_fireButton]) {
			pressed = false;
			fired = false;
		}

		// check for button press
		if (!pressed && stylus.buttons[m_fireButton]) {
			pressed = true;
		}

		// Check for fire event while button is pressed and we didn't just fire
		if (pressed && !fired) {
			spawnLocation = stylus.stylusPosition;
			direction = stylus.stylusForward;
			
			// Make a game object
			GameObject projectile = (GameObject)Instantiate(m_projectile, spawnLocation, Quaternion.identity);
			
			// Make it point the same way as the stylus
			Vector3 target = direction + spawnLocation;
			projectile.transform.LookAt(target);
			projectile.transform.Rotate( new Vector3( m_xRotation, 0.0f, 0.0f ) );
			
			// Move it
			projectile.rigidbody.velocity = direction * 100;
			
			fired = true;
		}
	}
}
