/*
 * Implements a brute's bomb, which explodes after 7 seconds, when its health reaches zero, or on
 * its first collision with anything that is not a projectile. A collision first deals impact
 * damage to the object hit, chosen by tag. Detonate then applies twice the current damage to every
 * tagged object within 7.5 units and removes the bomb. Setting willDetonate leaves the destruction
 * to this script rather than DamageController.
 */
using UnityEngine;

public class BruteBombBehavior : MonoBehaviour {

	GameObject target;
	/// <summary>
	/// Stays 3 for timed or shot-down detonations. A collision overwrites it with 0.15 times the
	/// impact speed; for example, speed 20 deals 3 on contact and 6 in the blast.
	/// </summary>
	float damage = 3f;
	
	DamageController self;

	void Start () 
	{
		Invoke("Detonate", 7);
		self = GetComponent<DamageController>();
		self.willDetonate = true;
	}

	void Update()
	{
		if(self.health <= 0)
		{
			Invoke("Detonate", 0.01f);
		}
	}

	void OnCollisionEnter(Collision other)
	{
		target = other.gameObject;

		if(target.tag != "Projectile")
		{
			damage = other.relativeVelocity.magnitude * 0.15f;
			
			if(target.tag == "destroyable")
			{
				DamageController dc = target.GetComponent<DamageController>();
				
				dc.health -= damage;
			}
			else if(target.tag == "Player")
			{
				playerController pc = target.GetComponent<playerController>();
				
				pc.health -= damage * pc.damageResistance;
			}
			else if(target.tag == "earf")
			{
				EarthBehavior eb = target.GetComponent<EarthBehavior>();
				
				eb.health -= damage * eb.damageResistance;
			}
			
			Detonate();
		}
	}

	void Detonate()
	{
		float radius = 7.5f;
		
		Collider[] hit = Physics.OverlapSphere(transform.position, radius);
		
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position, radius, 0.02f);
		
		// OverlapSphere returns colliders, so an object with several colliders in range is damaged
		// once per collider.
		foreach(Collider c in hit)
		{
			GameObject tar = c.gameObject;
			
			if(tar.tag == "destroyable")
			{
				DamageController dc = tar.GetComponent<DamageController>();
				
				dc.health -= damage * 2;
			}
			else if(tar.tag == "earf")
			{
				EarthBehavior eb = tar.GetComponent<EarthBehavior>();
				
				eb.health -= damage * 2 * eb.damageResistance;
			}
			else if(tar.tag == "Player")
			{
				playerController pc = tar.GetComponent<playerController>();
				
				pc.health -= damage * 2 * pc.damageResistance;
			}
		}
		
		Destroy(gameObject);
	}
}
