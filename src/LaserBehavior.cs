/*
 * Moves a laser bolt by hand each physics step, speed units along dir. A sphere cast covers the
 * gap between steps. On a cast hit the bolt snaps to the hit point, spawns an impact effect and is
 * destroyed shortly after. A trigger contact plays a sound, damages destroyables and removes the
 * bolt at once. A 4-second timer removes bolts that hit nothing.
 */
using UnityEngine;

public class LaserBehavior : MonoBehaviour {
	
	public Vector3 dir = new Vector3(0,0,1);
	public float speed = 1;
	public AudioClip[] sounds;
	public float damageLevel;

	private float damage;

	private playerController player;
	private GameObject target;

	// Use this for initialization
	void Start () {
		Invoke("Kill",4.0f);
		// For example, damage level 4 gives 1.5 damage.
		damage = 1+0.125f*damageLevel;
	}

	void OnTriggerEnter(Collider other) {
		GameObject effectsFactory = GameObject.Find("effectsFactory");
		
		effectsFactory.GetComponent<effectsFactory>().createSound(transform.position, sounds[Random.Range(0, sounds.Length)], 1f);
		
		target = other.gameObject;
		if (target.tag != "Projectile") {
			if (target.tag == "destroyable") {
				DamageController health = target.GetComponent<DamageController>();
				// A mothership takes 35% of the damage, so 1.5 becomes 0.525.
				if (target.GetComponent<MothershipBehavior>() == null) {
					health.health -= damage;
				}
				else {
					health.health -= 0.35f*damage; // mothership damage reduction
				}
			}
		}
		Destroy(gameObject);
	}
	
	void FixedUpdate() {
		RaycastHit hit;
		// use sphere cast to collide between frames
		if (Physics.SphereCast(transform.position, 0.5f, dir, out hit, speed)) {
			GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createLaserImpact(transform.position, dir, Color.red);
			transform.position = hit.point;
			Destroy(gameObject, 0.05f);
		}
		else {
			transform.position += speed*dir;
		}
	}
	
	void Kill() {
		Destroy(gameObject);
	}
}
