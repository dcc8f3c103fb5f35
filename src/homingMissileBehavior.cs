using UnityEngine;

public class homingMissileBehavior : MonoBehaviour {

	public float  homingLevel; 
	public float damageLevel;
	public float aoeLevel;
	
	public GameObject target;

	Vector3 tpos;
	Vector3 tdir;
	Quaternion trot;
	Quaternion lrot;
	
	private Collider hitObject;
	
	// Use this for initialization
	void Start () {
		Invoke("explode", 3.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (target == null) { // find closest destroyable to fire on
			GameObject[] destroyables = GameObject.FindGameObjectsWithTag("destroyable");
			float minDist = Mathf.Infinity;
			for (int i = 0; i < destroyables.Length; i++) {
				Vector3 pos = destroyables[i].transform.position;
				float dist = Vector3.Distance(pos, transform.position);
				if (dist < minDist) {
					minDist = dist;
					target = destroyables[i];
				}
			}
		}

		// move toward target
		if (target != null) {
			tpos = target.transform.position;
			tdir = (tpos-transform.position).normalized;
		}
		else { // no target, go straight
			tpos = transform.position-transform.up;
			tdir = (tpos-transform.position).normalized;
		}
	}
	
	void FixedUpdate() {
		// add forces
		rigidbody.AddForce((80f+homingLevel*80f)*tdir);

		// add drag
		rigidbody.velocity *= (99.0f-homingLevel)/100.0f;

		// face direction of motion
		transform.LookAt(transform.position+rigidbody.velocity.normalized); // z axis points towards target
		transform.Rotate(-90, 0, 0); // rotate so x axis points towards target
	}
	
	// explode on contact
	void OnCollisionEnter(Collision collision) {
		float damage = 3+0.5f*damageLevel;
		Collider other = collision.collider;
		if (other.tag == "destroyable") {
			hitObject = other;
			var health = other.GetComponent<DamageController>();
			if (other.GetComponent<MothershipBehavior>() == null) {
				health.health -= damage;
			}
			else {
				health.health -= damage*1.5f; // mothership bonus
			}
		}
		explode();
	}
	
	void explode() {
		float damage = 3+0.5f*damageLevel;
		float radius = 1.5f+1.0f*aoeLevel;
		Collider[] targets = Physics.OverlapSphere(transform.position, radius);
		foreach (Collider c in targets) {
			if (c == hitObject) {
				continue;
			}
			if (c.tag == "destroyable") {
				DamageController health = c.GetComponent<DamageController>();
				if (c.GetComponent<MothershipBehavior>() == null) {
					health.health -= damage;
				}
				else {
					health.health -= damage*1.5f; // mothership bonus
				}
			}
		}
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position, radius, 0.02f);
		Destroy(gameObject);
	}
}
