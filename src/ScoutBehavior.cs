/*
 * Enemy scout that picks the player or Earth from tar, flies around an anchor point near that
 * target and shoots lasers at it. FixedUpdate alternates between flying to the anchor and veering
 * off on a random heading until it is 12.5 units away. Fire reschedules itself every 3 to 4
 * seconds. Ramming the player or Earth deals damage and destroys the scout.
 */
using UnityEngine;

public class ScoutBehavior : MonoBehaviour {
	public 	AudioClip[] sounds;
	DamageController self;
	GameObject target;
	float damage;
	public GameObject laser;
	public string tar;
	GameObject flightCenter;
	/// <summary>
	/// Starts true and is cleared on the first arrival. Nothing sets it again, so the speed-capped
	/// approach happens only once.
	/// </summary>
	bool tooFar = true;

	GameObject hit;
	float dist;
	bool tooClose;
	Vector3 targetPos;
	Quaternion randomRot;
	float range;

	void Start () {
		self = gameObject.GetComponent<DamageController>();
		self.reward = 5;
		if(tar.Contains("Earth")){
		    target = GameObject.FindGameObjectWithTag("earf");
		    flightCenter = GameObject.FindGameObjectWithTag("EarthFlightCenter");
		    range = 60;
		}else if(tar.Contains("Player")){
		    target = GameObject.FindGameObjectWithTag("Player");
		    flightCenter = GameObject.FindGameObjectWithTag("PlayerFlightCenter");
		    range = 80;
		}else{
			print("Invalid target");
		}
		// The anchor is the flight center plus integer offsets from −5 to 4 on each axis.
		targetPos = flightCenter.transform.position + new Vector3(Random.Range(-5,5),Random.Range(-5,5),Random.Range(-5,5));

  		Fire();
	}

	void FixedUpdate () {
		if(target!=null){
			float far_dist = 12.5f;
			float close_dist = 5f;
			dist = (targetPos-transform.position).magnitude;
			// Forces push along negative forward because the rotation points local −Z at the
			// destination.
			if(!tooClose){
			    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetPos-transform.position)* Quaternion.Euler(0,180,0), .025f);

			    if(tooFar){
				    if(rigidbody.velocity.magnitude < 15){
				    	rigidbody.AddForce(transform.forward*-140);
				    }
				    rigidbody.velocity *= .95f;
				}else{
				    rigidbody.AddForce(transform.forward*-120);
				    rigidbody.velocity *= .95f;
				}
				// Within 5 units, the scout switches to the veer-off phase with a random heading.
				if(dist <= close_dist){
					tooClose = true;
					tooFar = false;
					randomRot = Random.rotation;
				}
			}else{
				transform.rotation = Quaternion.Slerp(transform.rotation, randomRot, .01f);
				rigidbody.AddForce(transform.forward*-160);
				rigidbody.velocity *= .95f;
				if(dist >= far_dist){
					tooClose = false;
				}
			}
		}
	}

	void Fire(){
		if(target!=null){
			// Out of range (60 for Earth, 80 for the player), the shot is skipped but the chain
			// still reschedules.
			float fireRate = Random.Range(3f,4f);
			if((target.transform.position - transform.position).magnitude < range){
		    	GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position,sounds[Random.Range(0,sounds.Length)],1);	
			    Vector3 offset = transform.position;
			    // The laser spawns 3 units off the scout: along −Z for the player, along −X for
			    // Earth.
			    if(target.tag=="Player")
			    {
			        offset.z = offset.z-3;
			    }else{
			        offset.x = offset.x-3;
			    }
		    	GameObject new_laser=(GameObject)Instantiate(laser,offset,Quaternion.identity);
		    	new_laser.transform.LookAt(target.transform);
		    	new_laser.transform.Rotate(new Vector3(90,0,0));
		    	new_laser.rigidbody.velocity = 50 * (target.transform.position - new_laser.transform.position).normalized;
		    }
			Invoke("Fire",fireRate);
		}
	}


    void OnCollisionEnter(Collision collision)
    {
        Vector3 xzvel = collision.relativeVelocity;
        // Ramming damage is 0.2 times the relative speed. Other DamageController objects take a
        // fifth of it.
        damage= xzvel.magnitude*0.2f;

    	hit = collision.gameObject;
    	bool targeted=hit.tag=="Projectile";
    	if(!targeted){
    	    DamageController TC=hit.GetComponent<DamageController>();
    		if(TC!=null){
    		    TC.health-=(damage/5);
    		}else{
    		    playerController PC=hit.GetComponent<playerController>();
    		    if(PC!=null)
    		    {
	    		    PC.health-=damage*PC.damageResistance;
	    		    Destroy(gameObject);
    		    }else{
    		        EarthBehavior EC=hit.GetComponent<EarthBehavior>();
    		        if(EC!=null)
    		        {
		    		    EC.health-=damage*EC.damageResistance;
		    		    Destroy(gameObject);
    		        }
    		    }
    		}
    	}    
    }
}
