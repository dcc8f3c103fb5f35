/*
 * Runs a mothership death: it moves the player's level end to 20 seconds out and eases the hull
 * toward a fixed tilt. It chains random explosions nearby, then after 15 seconds makes a final
 * burst and destroys itself.
 */
using UnityEngine;

public class mothershipDeathScript : MonoBehaviour {
	private float startTime;
	private float t;
	private Quaternion startAng;
	private playerController player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>();
		player.CancelInvoke("EndLevel");
		player.Invoke("EndLevel", 20);
		startTime = Time.time;
		startAng = transform.rotation;
		Invoke("randomExplosions", 0.5f);
		Invoke("finalExplosion", 15);
	}
	
	// Update is called once per frame
	void Update () {
		t = Time.time-startTime;
		// The blend factor 1 - e^(-0.2t) starts at 0 and approaches 1, for example about 0.63
		// after 5 seconds, so the tilt eases out.
		transform.rotation = Quaternion.Slerp(startAng, Quaternion.Euler(-90,0,0), -1/Mathf.Exp(0.2f*t) + 1);
	}

	void randomExplosions() {
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position+Random.insideUnitSphere*18, Random.Range(16f, 20f), 0.02f);
		Invoke("randomExplosions", Random.Range(0.25f, 0.3f));
	}

	void finalExplosion() {
		for(int i=0;i<5;i++) GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position, 32, 0.02f);
		Destroy(gameObject);
	}
}
