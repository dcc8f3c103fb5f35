/*
 * Animates an asteroid break-up: Start sets the shader base from the bounds extents and plays one
 * random clip, then each physics step pushes elapsed time into the shader amount.
 */
using UnityEngine;

public class asteroidExplodeScript : MonoBehaviour {

	public AudioClip[] sounds;
	float t;
	// Use this for initialization
	void Start () {
		gameObject.renderer.material.SetFloat("_Base", renderer.bounds.extents.magnitude);
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position, sounds[Random.Range(0, sounds.Length)], 0.66f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate() {
		gameObject.renderer.material.SetFloat("_Amount", t);
		t += Time.fixedDeltaTime;
	}
}
