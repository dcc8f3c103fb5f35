/*
 * Guided mothership missile that steers toward target with a random sideways drift. It detonates
 * on contact, when its health reaches zero, or after 15 seconds, and its blast damages nearby
 * objects by tag.
 */
using UnityEngine;

public class MothershipMissileBehavior : MonoBehaviour {

	GameObject hit;
	float damage = 8f;
	DamageController self;

	public GameObject target;

	Vector3 tpos;
	Vector3 tdir;

	Vector3 randMove;
	void Start () {
		Invoke("Detonate",15);
		setRandMove();
		self = gameObject.GetComponent<DamageController>();
		self.willDetonate = true;
		// The launcher spawns the missile with its collider disabled; this call enables it again
		// after one second.
		Invoke("CancelIgnore",1);
	}

	void CancelIgnore(){
		collider.enabled = true;
	}

	/// <summary>
	/// Picks a new drift direction every 1.35 seconds: in the YZ plane for Earth, otherwise in the
	/// XY plane. The int overload of Random.Range returns −3 to 2, so a zero drift is possible.
	/// </summary>
	void setRandMove(){
		if(target.tag == "earf")
		{
			randMove = new Vector3(0,Random.Range(-3,3),Random.Range(-3,3)).normalized;
		}
		else
		{
			randMove = new Vector3(Random.Range(-3,3),Random.Range(-3,3),0).normalized;
		}
		Invoke("setRandMove",1.35f);
	}

	void Update(){
		if(self.health <= 0){
			Invoke("Detonate",.01f);
		}
		tpos = target.transform.position;
		tdir = (tpos-transform.position).normalized;
	}

	void FixedUpdate () {
		rigidbody.AddForce(110 * tdir);
		// Drift applies only beyond 22.5 units, so the last part of the approach is straight.
		if((tpos-transform.position).magnitude > 22.5)
		{
			rigidbody.AddForce(50*randMove);
		}
		rigidbody.velocity *= .96f;
		transform.rotation=Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(tpos-transform.position)*Quaternion.Euler(0,180,0), .05f);
	}

    void OnCollisionEnter(Collision other)
	{
		hit = other.gameObject;
    	if(hit.tag!="Projectile")
		{
	    	Detonate();
		}
	}

	/// <summary>
	/// Radius-5 blast dealing 8 damage, but only 2 (25%) to the mothership. Damage to Earth and the
	/// player is scaled by their damageResistance.
	/// </summary>
	void Detonate(){
    	Collider[] hitColliders=Physics.OverlapSphere(transform.position, 5);
    	GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position, 5, .02f);

    	foreach (var hitcollider in hitColliders)
    	{
			GameObject hit = hitcollider.gameObject;
    		if(hit.tag=="destroyable"){
    		    DamageController TC=hit.GetComponent<DamageController>();
				if(hit.GetComponent<MothershipBehavior>()==null)
				{
	    		    TC.health-=damage;
				}else{
	    		    TC.health-=damage * .25f;
				}
    		}else if(hit.tag=="earf"){
    		    EarthBehavior EC=hit.GetComponent<EarthBehavior>();
    		    EC.health-=damage * EC.damageResistance;
    		}else if(hit.tag=="Player"){
    		    playerController PC=hit.GetComponent<playerController>();
    		    PC.health-=damage * PC.damageResistance;
    		}
    	}

    	Destroy(gameObject);
    }
}
