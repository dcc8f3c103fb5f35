/*
 * Runs one explosion: Start sizes the first child particle system from the x scale and plays a
 * random sound. FixedUpdate adds a to progress t and destroys the object once t passes 1, and
 * Update feeds t into the shader amount and the light's range and fading intensity.
 */
using UnityEngine;

public class explosionScript : MonoBehaviour {
	public AudioClip[] sounds;
	public GameObject soundThing;
	public float a;

	float t;
	// Use this for initialization
	void Start () {
		t = 0;
		ParticleSystem b = gameObject.GetComponentsInChildren<ParticleSystem>()[0];
		b.startSize = transform.localScale.x*0.5f;
		b.startSpeed = transform.localScale.x + 1;
		GameObject g = (GameObject) Instantiate(soundThing, transform.position, Quaternion.identity);
		g.audio.clip = sounds[Random.Range(0, sounds.Length)];
		g.audio.volume = 1;
		g.audio.minDistance = 100;
		g.audio.Play();
		Destroy(g, g.audio.clip.length);
	}

	void FixedUpdate() {
		t += a;
		if(t > 1) Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
		gameObject.renderer.material.SetFloat("_Amount", t);
		light.range = transform.localScale.x*2*t;
		light.intensity = (1-t)*32;
	}
}
