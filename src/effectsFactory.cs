/*
 * Spawns prefab-based effects when other scripts ask for them, and those scripts find it by object
 * name. Each method instantiates a prefab and configures it: explosion scale and speed, asteroid
 * mesh and shader, laser decal tint, or a sound that is destroyed once its clip length has passed.
 */
using UnityEngine;

public class effectsFactory : MonoBehaviour {

	public GameObject asplode;
	public GameObject laserImpact;
	public GameObject soundThing;
	public GameObject asteroidAsplode;
	public Shader asteroidShader;
	public GameObject mothershipDeath;
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void createExplosion(Vector3 pos, float size, float t) {
		GameObject g = (GameObject) Instantiate(asplode, pos, Quaternion.identity);
		// This is the per-step increment: explosionScript destroys itself once the sum passes 1,
		// so a value of 0.02 lasts about 50 physics steps.
		g.GetComponent<explosionScript>().a = t;
		g.transform.localScale = new Vector3(size,size,size);
	}
	public void asteroidExplode(Vector3 pos, Quaternion ang, Mesh m, Material mat) {
		GameObject g = (GameObject) Instantiate(asteroidAsplode, pos, ang);
		g.renderer.material = mat;
		g.GetComponent<MeshFilter>().mesh = m;
		g.renderer.material.shader = asteroidShader;
		Destroy(g, 1.0f);
	}
	public void createLaserImpact(Vector3 pos, Vector3 dir, Color col) {
		RaycastHit hit;
		Physics.Raycast(pos, dir, out hit, Mathf.Infinity);
		// A zero normal stands for no hit, and the 0.02 offset along the normal keeps the decal
		// just above the surface.
		if(hit.normal != Vector3.zero) {
			GameObject g = (GameObject) Instantiate(this.laserImpact, hit.point + 0.02f*hit.normal, Quaternion.LookRotation(hit.normal)*Quaternion.Euler(90,0,0));
			g.renderer.material.SetVector("_TintColor", col);
		}
	}
	public void createSound(Vector3 pos, AudioClip snd, float vol) {
		GameObject g = (GameObject) Instantiate(soundThing, pos, Quaternion.identity);
		g.audio.clip = snd;
		g.audio.volume = vol;
		g.audio.Play();
		Destroy(g, snd.length);
	}
	public void createMothershipDeath(Vector3 pos, Quaternion ang) {
		Instantiate(mothershipDeath, pos, ang);
	}
}
