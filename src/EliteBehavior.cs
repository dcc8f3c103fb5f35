/*
 * Flies an elite enemy toward a jittered point near a flight center, wanders around that point,
 * and fires homing missiles at its target. Start chooses the target and flight center from tar and
 * starts Fire, which reschedules itself every 3.5 to 4.5 seconds while the target exists.
 * FixedUpdate switches between approaching and wandering using the tooClose flag, with stronger
 * thrust than the brute. Impacts deal damage from relative speed, and the elite is destroyed after
 * striking the player or the Earth.
 */
using UnityEngine;

public class EliteBehavior : MonoBehaviour {
	
	DamageController self;
	
	GameObject target;
	float damage;
	public GameObject missile;
	/// <summary>
	/// Set by EliteSpawner before Start. Only text containing "Earth" or "Player" assigns a target
	/// and flight center.
	/// </summary>
	public string tar;
	
	GameObject flightCenter;
	
	public AudioClip fireSound;
	
	float dist;
	bool tooClose;
	/// <summary>
	/// Cleared the first time the elite comes within 5 units of targetPos. Approach thrust is then
	/// applied every step instead of only below speed 20.
	/// </summary>
	bool tooFar = true;
	Vector3 targetPos;
	Quaternion randomRot;
	/// <summary>
	/// Missiles are fired only while the target is closer than this distance: 62.5 units for Earth,
	/// 82.5 for the player.
	/// </summary>
	float range;
	GameObject hit;

	// Use this for initialization
	void Start () 
	{
		self = GetComponent<DamageController>();
		self.reward = 7;

		if(tar.Contains("Earth"))
		{
			target = GameObject.FindGameObjectWithTag("earf");
			flightCenter = GameObject.FindGameObjectWithTag("EarthFlightCenter");
			range = 62.5f;
		}
		else if (tar.Contains("Player"))
		{
			target = GameObject.FindGameObjectWithTag("Player");
			flightCenter = GameObject.FindGameObjectWithTag("PlayerFlightCenter");
			range = 82.5f;
		}
		else
		{
			print("Invalid target");
		}

        targetPos = flightCenter.transform.position + new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), Random.Range(-5, 5));

		Fire();
	}
	
	void FixedUpdate()
	{
		if(target != null)
		{
			float dist1 = 5f;
			float dist2 = 12.5f;
			dist = (targetPos - transform.position).magnitude;
			
			if(!tooClose)
			{
				// The 180° yaw points forward away from targetPos, so pushing along -forward moves
				// the elite toward it.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetPos - transform.position) * Quaternion.Euler(0, 180, 0), 0.03f);
				
				if(tooFar)
				{
                    if (rigidbody.velocity.magnitude < 20)
                    {
                        rigidbody.AddForce(transform.forward * -160);
                    }

                    // The 0.95 velocity scale each step is drag that caps the top speed.
                    rigidbody.velocity *= .95f;
                }
                else
                {
                    rigidbody.AddForce(transform.forward * -140);
                    rigidbody.velocity *= .95f;
                }
				
				// Reaching 5 units starts a wander on a random heading, which lasts until the
				// elite is 12.5 units away.
				if(dist <= dist1)
				{
					tooClose = true;
					tooFar = false;
					randomRot = Random.rotation;
				}
			}
			else
			{
				transform.rotation = Quaternion.Slerp(transform.rotation, randomRot, .01f);
				rigidbody.AddForce(transform.forward * -180);
				rigidbody.velocity *= .95f;
				if(dist >= dist2)
				{
					tooClose = false;
				}
			}
		}
	}
	
	void Fire()
	{
		if(target != null)
		{
            // The delay is drawn regardless of range, so firing retries on the same schedule.
            float rnd = Random.Range(3.5f, 4.5f);
			if((target.transform.position - transform.position).magnitude < range)
			{
                //Sound and Fire Missile
                GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position, fireSound, 1);
                Vector3 backWithOffset = transform.position;
				if(target.tag == "Player")
				{
					backWithOffset.z -= 5;
				}
                else
                {
                    // Missiles spawn 5 units back along -z for the player, or along -x for the
                    // Earth.
                    backWithOffset.x -= 5;
                }
				GameObject m = (GameObject)Instantiate(missile, backWithOffset, Quaternion.identity);
				
				m.rigidbody.velocity = 20 * (target.transform.position - m.transform.position).normalized;
                // The missile needs its target before its own Start, which reads the target's tag.
                m.GetComponent<EliteMissileBehavior>().target = target;
			}
			
			Invoke("Fire", rnd);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
        Vector3 vel = collision.relativeVelocity;

		// Damage is 0.2 times the impact speed; for example, speed 10 deals 2.
		damage = vel.magnitude * .2f;
        hit = collision.gameObject;

        bool notProjectile = hit.tag != "Projectile";

        if (notProjectile)
        {
        	DamageController dc = hit.GetComponent<DamageController>();
			
			if(dc != null)
			{
				dc.health -= damage;
			}
			else
			{	
				playerController pc = hit.GetComponent<playerController>();
				if(pc != null)
				{
					pc.health -= damage * pc.damageResistance;
					Destroy(gameObject);
				}
				else
				{
					EarthBehavior eb = hit.GetComponent<EarthBehavior>();
					if(eb != null)
					{
						eb.health -= damage * eb.damageResistance;
						Destroy(gameObject);
					}
				}
			}
		}
	}
}
