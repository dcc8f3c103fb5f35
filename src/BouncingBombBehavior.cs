/*
 * Drives a bomb that bounces from one destroyable object to the next. Each physics step it steers
 * toward its current target. Each collision sets its damage from the impact speed and uses up one
 * bounce. It detonates when bounces run out, when it hits something tagged "earf", or when a timer
 * fires. A new target cancels any pending Detonate before Bounce schedules a fresh one, so only
 * the latest timer can fire. Detonate applies double damage to destroyables within the explosion
 * radius and removes the bomb.
 */
using UnityEngine;

public class BouncingBombBehavior : MonoBehaviour {

	public float homing;
	public int bounce;
	public float explosion;
	public AudioClip[] sounds;

	private playerController player;

	private GameObject target;
	private GameObject lastTarget;
	private Vector3 velocity;
	private Vector3 pos;
	private float damage = 3;
	private Vector3 addPos;


	// Use this for initialization
	void Start () {
		// Detonates after 8 seconds if no collision ever reaches the CancelInvoke below.
		Invoke("Detonate",8.0f);
	}

	void FixedUpdate() {
		if (target != null) {
			if (target.name == "Scout") {
				addPos = new Vector3(0,15,0); // angle to hit chasis
			} else {
				addPos = new Vector3(0,0,0);
			}
			// The velocity is replaced each step rather than added to, so the bomb always moves at
			// 30 units toward the aim point, whatever momentum it had.
			rigidbody.velocity = 30*(target.transform.position-transform.position+addPos).normalized;
		}
	}

	void OnCollisionEnter(Collision other) {
		velocity = other.relativeVelocity;
		// For example, a relative speed of 50 gives 4.5 damage; any speed below about 22.2 is
		// raised to the minimum of 2.
		damage = velocity.magnitude*0.09f;
		if (damage < 2) {
			damage = 2;
		}
		
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position,sounds[Random.Range(0,sounds.Length)],1);
		
		target = other.gameObject;
		// Repeated contacts with the same object are ignored, so touching it several times costs
		// one bounce.
		if (target != lastTarget) {
			CancelInvoke();
			lastTarget = target;
			if (target.tag == "earf") {
				Detonate();
				return;
			}	
			// Projectiles cost no bounce and take no damage.
			if (target.tag != "Projectile") {
				if (target.tag == "destroyable") {
					var health = target.GetComponent<DamageController>();
					health.health -= damage;
				}
				bounce--;
				// The struck object's position, not the bomb's, becomes the centre of the next
				// target search.
				pos = other.transform.position;
				if (bounce == 0) {
					Detonate();
				}
				else {
					Bounce();
				}
			}
		}
	}
	
	void Detonate() {
		// The blast deals twice the last impact damage, or 6 if nothing was hit first.
		Collider[] targets = Physics.OverlapSphere(transform.position, explosion);
		foreach (Collider c in targets) {
	        var go = c.gameObject;
		    if (go.tag == "destroyable") {
				DamageController health = go.GetComponent<DamageController>();
				health.health -= damage*2;
			}
		}
		
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position, explosion, 0.02f);
		Destroy(gameObject);
	}
	
	void Bounce() {
		Collider[] targets = Physics.OverlapSphere(pos, homing);
		float minDist = Mathf.Infinity;
		GameObject newTarget = null;
		foreach (Collider c in targets) {
			var go = c.gameObject;
	        // Excludes the object just struck, so the bomb moves on to a different target.
	        if (go.tag == "destroyable" && go != target) {
	        	if ((go.transform.position-transform.position).sqrMagnitude < minDist) {
	        		minDist = (go.transform.position-transform.position).sqrMagnitude;
	        		newTarget = go;
	        	}   
	        }
        }
        if (newTarget != null) {
			target = newTarget;
       		// The bomb leaves at 40 units, but the next FixedUpdate resets its speed to 30.
       		rigidbody.velocity = 40*(target.transform.position-transform.position).normalized;
       		Invoke("Detonate", 6.0f); // blow up if it misses
        }
        else {
        	// With no target, FixedUpdate stops steering, so the random heading holds until the
        	// 2-second detonation.
        	target = null;
			rigidbody.velocity = Random.onUnitSphere*40;
			Invoke("Detonate", 2.0f); // shake off after a little
        }
	}
	
}
