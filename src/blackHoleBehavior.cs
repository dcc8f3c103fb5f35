/*
 * Moves a black hole along dir each physics step and pulls in nearby physics bodies, which stay
 * trapped. It damages destroyables that enter its trigger and rescales their reward. Upgrade
 * levels scale it: radius 7+radiusLevel, pull 500·mass·(1+0.5·speedLevel), reward multiplier
 * (1+0.5·moneyLevel)/3. It destroys itself after 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class blackHoleBehavior : MonoBehaviour {
		
	public AudioClip[] suckSounds;
	public AudioClip[] hitSounds;

	public float speed;
	public Vector3 dir;
	public float radiusLevel;
	public float moneyLevel;
	public float speedLevel;
	public bool suckProjectiles;

	private ArrayList trapped;
	
	// Use this for initialization
	void Start () {
		// The list only grows; colliders destroyed later compare equal to null and are skipped in
		// FixedUpdate.
		trapped = new ArrayList();
		Destroy (gameObject, 10.0f); // black holes last 10 seconds
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		// destroy anything in black hole
		GameObject go = other.gameObject;
		if (go.tag != "Projectile") {
			if (go.tag == "destroyable") {
				DamageController health = go.GetComponent<DamageController>();
				
				// moneyLevel 0 keeps a third of the reward; moneyLevel 4 keeps all of it.
				float moneyMultiplier = (1+moneyLevel*.5f)/3;
				var reward = health.reward;
				reward *= moneyMultiplier;
				health.reward = reward;
				
				// A flat 20 damage, unaffected by any level.
				health.health -= 20;
				
				GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position, hitSounds[Random.Range(0, hitSounds.Length)], 0.66f);
			}
		}
	}
	
	void FixedUpdate() {
		transform.position += speed*dir;
		float rad = 7+1*radiusLevel;
		Collider[] targets = Physics.OverlapSphere(transform.position, rad);
		foreach (Collider c in targets) {
			// Colliders without a rigidbody, or with a kinematic one, cannot be pushed, so they
			// are skipped.
			if (!c.rigidbody) {
				continue;
			}
	        if (c.rigidbody.isKinematic) {
				continue;
			}
			if (c.gameObject.GetComponent<MothershipBehavior>()) {
				continue;
			}
			// The suck sound plays only when a collider is first captured.
			if (!trapped.Contains(c)) {
				trapped.Add(c);
				GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position,suckSounds[Random.Range(0,suckSounds.Length)],0.66f);
			}
        }
        foreach (Collider c in trapped) {
			if (c == null) {
				continue;
			}
			float dist = Vector3.Distance(c.transform.position,transform.position);
			dist = Mathf.Max(dist, 0.1f);
			Vector3 dir1 = transform.position - c.transform.position;
			Vector3 dir2 = dir1.normalized;
			// Scaling the force by mass gives every body the same pull, for example 1000 per unit
			// mass at speedLevel 2.
			c.rigidbody.AddForce( c.rigidbody.mass * 500*dir2 * (1+.5f*speedLevel) );
			// Losing 10% of velocity each step damps existing momentum, so the inward pull wins.
			c.rigidbody.velocity *= 0.9f;
		}
	}
}
