/*
 * Scout laser. Contact with any object not tagged Projectile deals 2 damage, scaled by
 * damageResistance for the player and Earth, then plays a sound and destroys the laser. Projectile
 * contacts are ignored.
 */
using UnityEngine;

public class ScoutLaserBehavior : MonoBehaviour {

	GameObject target;
	public 	AudioClip[] sounds;
	float damage= 2;

	void OnCollisionEnter(Collision other){
		
		target = other.gameObject;
    	if(target.tag!="Projectile"){
    		if(target.tag=="destroyable"){
    		    DamageController EC=target.GetComponent<DamageController>();
    		    EC.health-=damage;
    		}else if(target.tag=="Player"){
    			playerController PC=target.GetComponent<playerController>();
    		    PC.health-=damage*PC.damageResistance;
    		}else if(target.tag=="earf")
    		{    		
    			EarthBehavior EC=target.GetComponent<EarthBehavior>();
    		    EC.health-=damage*EC.damageResistance;
    		}
    		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position,sounds[Random.Range(0,sounds.Length)], 1);
    		Destroy(gameObject);
    	}    
	}
}
