/*
 * Mothership death-ray projectile with eight orbit children that carry trails. It spins around its
 * direction of travel and explodes after its first collision.
 */
using UnityEngine;

public class deathRay : MonoBehaviour {

	DamageController self;
	public AudioClip[] sounds;
	float damage = 40;
	public GameObject orbit;
	int sideCount = 8;
	float orbitrate = 5;
	Vector3 dir = Vector3.right;

	void Start () {
		for(int i = 0; i<sideCount; i++){
			GameObject newOrbit = (GameObject)Instantiate(orbit);
			newOrbit.collider.enabled = false;
			newOrbit.GetComponent<TrailRenderer>().material.SetColor("_TintColor",new Color(1f,1f,0));
			// Places child i at angle 2π·i/8 on a unit circle in the XY plane; for example, i=2
			// gives an offset of (0,1,0).
			float angle = 2*Mathf.PI*(i/(float)sideCount);
			newOrbit.transform.position = transform.position + new Vector3(Mathf.Cos(angle),Mathf.Sin(angle),0);
			newOrbit.transform.parent = gameObject.transform;
		}
		self = gameObject.GetComponent<DamageController>();

	}

	void Update () {
		// Keeps the last heading when nearly stopped, so LookRotation never gets a near-zero
		// vector. The rotation is reset each frame, so the spin angle grows with Time.time.
		if(rigidbody.velocity.magnitude > .01f){
			dir=rigidbody.velocity.normalized;
		}
		transform.rotation=Quaternion.LookRotation(dir);
        transform.RotateAround(dir, Time.time*orbitrate);
		if(self.health <= 0){
			GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position,6,.02f);
			GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position,sounds[Random.Range(0,sounds.Length)],1);
			Destroy(gameObject);
		}
	}


	void FixedUpdate () {
	}

	void OnCollisionEnter(Collision other){
		GameObject hit = other.gameObject;
		if(hit.tag != "Projectile"){
			if(hit.tag == "destroyable"){
				DamageController HC = hit.GetComponent<DamageController>();
				HC.health -= damage;
			}else if(hit.tag == "Player"){
				playerController PC = hit.GetComponent<playerController>();
				PC.health -= damage*PC.damageResistance;
			}
		}
		// Any collision, including with a Projectile, sets health to −1, so the next Update
		// explodes the ray. Earth takes no damage from this projectile.
		self.health = -1;
		
	}
}
