/*
 * Handles an asteroid's impacts, turning the relative impact speed of each collision into damage
 * on whatever it hit. Objects with a DamageController lose a fifth of that speed, and the asteroid
 * survives unless the object is a mothership. A player or the Earth instead loses speed times its
 * damageResistance, and the asteroid shatters and is removed. Start caches the asteroid's own
 * DamageController and sets its kill reward to 3.
 */
using UnityEngine;

public class AsteroidBehavior : MonoBehaviour {
		
	Vector3 velocity;
	
	playerController player;
	EarthBehavior earth;
	GameObject target;
	DamageController self;
	float damage;
	float damageReceived;

    public AudioClip[] sounds;

	void Start () 
	{
		self = GetComponent<DamageController>();
        self.reward = 3;
	}

	void OnCollisionEnter(Collision collision) 
	{
        // sounds needs at least one clip, because the integer Random.Range excludes its upper
        // bound and picks an index from 0 to Length-1.
        GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position, sounds[Random.Range(0, sounds.Length)], 1);

		velocity = collision.relativeVelocity; 
		// Damage is the raw impact speed. For example, a speed of 10 takes 2 health from a
		// DamageController target, or 10 times damageResistance from the player.
		damage = velocity.magnitude; 
		target = collision.gameObject;
		
		bool notProjectile = target.tag != "Projectile";
		
		// Projectiles are ignored, and nothing is dealt until Start has cached self.
		if (notProjectile && self != null)
		{
			DamageController tdc = target.GetComponent<DamageController>();
			
			if(tdc != null)
			{
				tdc.health -= damage / 5.0f;

                if(target.GetComponent<MothershipBehavior>() != null)
                {
                    // A mothership hit removes the asteroid without the shatter effect.
                    Destroy(gameObject);
                }
			}
			else
			{
				player = target.GetComponent<playerController>();
				if(player != null)
				{
					player.health -= damage * player.damageResistance;
					
					GameObject.Find("effectsFactory").GetComponent<effectsFactory>().asteroidExplode(transform.position, transform.rotation, gameObject.GetComponent<MeshFilter>().mesh, this.renderer.material);
			    	Destroy(gameObject);
                    return;
				}
				
				earth = target.GetComponent<EarthBehavior>();
				if(earth != null)
				{
					earth.health -= damage * earth.damageResistance;

					GameObject.Find("effectsFactory").GetComponent<effectsFactory>().asteroidExplode(transform.position, transform.rotation, gameObject.GetComponent<MeshFilter>().mesh, this.renderer.material);
			   		Destroy(gameObject);
                    return;
				}
			}
		}
	}
}
