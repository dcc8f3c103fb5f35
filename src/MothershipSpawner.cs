/*
 * Waits startTime seconds, creates the mothership at this object's position and rotation, then
 * destroys itself.
 */
using UnityEngine;

public class MothershipSpawner : MonoBehaviour {

	public float startTime;
	public GameObject mothership;
	// Use this for initialization
	void Start () {
		Invoke("spawnMothership",startTime);
	
	}

	void spawnMothership(){
		Instantiate(mothership, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
