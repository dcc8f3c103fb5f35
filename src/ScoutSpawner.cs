/*
 * Spawns scouts near this object at random intervals, giving each one the target name, once the
 * level time passes startTime. spawnScout keeps rescheduling itself, so spawning stops only when
 * Update destroys this object at endTime.
 */
using UnityEngine;

public class ScoutSpawner : MonoBehaviour {

	public float startTime;
	public float endTime = 20;
	public float minTime = 2;
	public float maxTime = 3;
	public string target;
	public GameObject scout;

	private float levelStart;
	private float curTime;

	// Use this for initialization
	void Start () {
		spawnScout();
		levelStart = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>().levelStart;
	}
	
	// Update is called once per frame
	void Update () {
		curTime = Time.time;
		if (curTime-levelStart >= endTime) {
			Destroy(gameObject);
		}
	}

	void spawnScout() {
		// The float Random.Range may return either bound, for example any delay from 2 to 3
		// seconds.
		float waitTime = Random.Range(minTime,maxTime);
		if (curTime-levelStart >= startTime) {
			// The integer Random.Range excludes its maximum, so each axis offset runs from -5 to
			// 4.
			GameObject Scout = (GameObject) Instantiate(scout, transform.position + new Vector3(Random.Range(-5,5),Random.Range(-5,5),Random.Range(-5,5)), transform.rotation);
			Scout.GetComponent<ScoutBehavior>().tar = target;
		}
		Invoke("spawnScout",waitTime);
	}
}
