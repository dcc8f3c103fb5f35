/*
 * Implements a homing missile. Update caches the target position and direction, and FixedUpdate
 * pushes toward that point, turns to face it, and adds a sideways wobble while farther than 22.5
 * units. It detonates on its first non-projectile contact, after 9 seconds, or when its health
 * reaches zero. Detonation hits every tagged object within 5 units for 6 damage, scaled by
 * resistance for the player and the Earth.
 */
using UnityEngine;

public class EliteMissileBehavior : MonoBehaviour {
	
	GameObject hit;
	/// <summary>
	/// Assigned by EliteBehavior right after Instantiate. It is required by Start and by every
	/// Update.
	/// </summary>
	public GameObject target;
	Vector3 tpos;
	Vector3 tdir;
	Vector3 randMove;
	float damage = 6f;
	
	DamageController self;

	void Start () 
	{
		Invoke("Detonate", 9);
		setRandMove();
		self = GetComponent<DamageController>();
		self.willDetonate = true;
	}

	void setRandMove()
	{
		if(target.tag == "earf")
		{
			// The wobble lies in a plane perpendicular to x for the Earth, or to z for the player,
			// and is re-picked every 1.35 seconds. Integer picks range from -3 to 2; if both are
			// 0, the vector normalizes to zero and there is no wobble for that period.
			randMove = new Vector3(0, Random.Range(-3,3), Random.Range(-3,3)).normalized;
		}
		else
		{
			randMove = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), 0).normalized;
		}
		Invoke("setRandMove", 1.35f);
	}
	
	void Update()
	{
		if(self.health <= 0)
		{
			Invoke("Detonate", 0.01f);
		}
		
		tpos = target.transform.position;
		tdir = (tpos - transform.position).normalized;
	}
	
	void FixedUpdate () 
	{
		rigidbody.AddForce((60) * tdir);
		
		if((tpos - transform.position).magnitude > 22.5)
		{
			rigidbody.AddForce((35) * randMove);
		}
		
		// A damping of 0.96 per step bounds the speed that the 60-unit pull can reach.
		rigidbody.velocity *= 0.96f;
		   	
    	// The 180° yaw matches the backward-facing model used by the enemy ships.
    	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(tpos - transform.position) * Quaternion.Euler(0, 180, 0), 0.05f);
		
	}
	
	void OnCollisionEnter(Collision other)
	{
		hit = other.gameObject;

        if (hit.tag != "Projectile")
        {
            Detonate();
        }
	}

	void Detonate()
	{
		float radius = 5.0f;
		
		Collider[] hit = Physics.OverlapSphere(transform.position, radius);
		
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position, radius, 0.02f);

		foreach(Collider c in hit)
		{
			GameObject tar = c.gameObject;
			
			if(tar.tag == "destroyable")
			{
				DamageController dc = tar.GetComponent<DamageController>();
				
				dc.health -= damage;
			}
			else if(tar.tag == "earf")
			{
				EarthBehavior eb = tar.GetComponent<EarthBehavior>();
				
				eb.health -= damage * eb.damageResistance;
			}
			else if(tar.tag == "Player")
			{
				playerController pc = tar.GetComponent<playerController>();
				
				pc.health -= damage * pc.damageResistance;
			}
		}
		
		Destroy(gameObject);
	}
}
