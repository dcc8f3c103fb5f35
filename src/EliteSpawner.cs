/*
 * Spawns an elite every minTime to maxTime seconds at a random whole-number offset of up to 5
 * units and passes it the target string. It removes itself once endTime seconds have passed since
 * the player's levelStart.
 */
using UnityEngine;

public class EliteSpawner : MonoBehaviour {

    public float startTime;
    public float endTime = 20.0f;
    public float minTime = 2.0f;
    public float maxTime = 3.0f;
    public string target;
	public GameObject elite;

    float levelStart;
	float curTime;

    void Start()
    {
        // On this first call, curTime and levelStart are both still 0, so a startTime of 0 spawns
        // an elite immediately.
        spawnElite();
        levelStart = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>().levelStart;
    }

    void Update()
    {
        curTime = Time.time;
        if (curTime - levelStart >= endTime)
        {
            Destroy(gameObject);
        }
    }

    void spawnElite()
    {
        float rnd = Random.Range(minTime, maxTime);
        if (curTime - levelStart >= startTime)
        {
            GameObject c = (GameObject)Instantiate(elite, this.transform.position + new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), Random.Range(-5, 5)), this.transform.rotation);
            // Setting tar before the elite's Start runs decides whether it attacks the Earth or
            // the player.
            c.GetComponent<EliteBehavior>().tar = target;
        }

        Invoke("spawnElite", rnd);
    }
}
