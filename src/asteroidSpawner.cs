/*
 * Spawns a random prefab from asteroids every minTime to maxTime seconds, within 10 units of the
 * spawner, and launches it. Update refreshes the cached player and Earth positions each frame, so
 * spawnAsteroid aims at where they are now. The spawner removes itself after endTime seconds from
 * levelStart, or as soon as the player or the Earth no longer exists. The target text selects the
 * aim point, aim spread and speed.
 */
using UnityEngine;

public class asteroidSpawner : MonoBehaviour {

    public float startTime;
    public float endTime = 20.0f;
    public float minTime;
    /// <summary>
    /// minTime defaults to 0, so spawns arrive every 0 to 0.1 seconds unless these values are set.
    /// </summary>
    public float maxTime = 0.1f;
    public string target;
    /// <summary>
    /// Must hold at least one prefab, because the integer Random.Range picks an index from 0 to
    /// Length-1.
    /// </summary>
    public GameObject[] asteroids;

    Vector3 earth;
    Vector3 player;
    float levelStart;
    float curTime;

    GameObject earthObj;
    GameObject playerObj;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform.position;
        earth = GameObject.FindGameObjectWithTag("earf").transform.position;
        spawnAsteroid();
        levelStart = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>().levelStart;
    }

    void Update()
    {
        playerObj = GameObject.FindGameObjectWithTag("Player");
        earthObj = GameObject.FindGameObjectWithTag("earf");

        curTime = Time.time;
        if (curTime - levelStart >= endTime || playerObj == null || earthObj == null)
        {
            Destroy(gameObject);
        }
        else
        {
            player = playerObj.transform.position;
            earth = earthObj.transform.position;
        }
    }

    void spawnAsteroid()
    {
        float rnd = Random.Range(minTime, maxTime);

        // While curTime is below startTime, nothing spawns, but the timer keeps rescheduling.
        if (curTime - levelStart >= startTime)
        {
            GameObject asteroidObject = asteroids[Random.Range(0, asteroids.Length)];
            GameObject asteroid = (GameObject)Instantiate(asteroidObject, this.transform.position + new Vector3(Random.Range(-10,10), Random.Range(-10,10), Random.Range(-10,10)), this.transform.rotation);

            // If the target text matches no case, direction stays at the world origin.
            Vector3 direction = new Vector3(0, 0, 0);
            Vector3 randDir = Random.onUnitSphere;
            float speedMult = 1.0f;
            
            if(target.Contains("Earth"))
            {
                direction = earth;
                // Earth shots get a random spread of 0.125. Player shots get almost none (0.0025)
                // and double speed, giving 6 to 12 units per second instead of 3 to 6.
                randDir *= 0.125f;
            }
            else if(target.Contains("Player"))
            {
                direction = player;
                randDir *= 0.0025f;
                speedMult = 2.0f;
            }
            else if(target.Contains("Mothership"))
            {
                // Mothership shots aim at PlayerFlightCenter plus a random offset of up to 10
                // units, with no spread.
                direction = GameObject.FindGameObjectWithTag("PlayerFlightCenter").transform.position + new Vector3(Random.Range(-10,10), Random.Range(-10,10), Random.Range(-10,10));
                randDir *= 0.0f;
            }
            else
            {
                print("Invalid target");
            }

            Vector3 vel = (direction - asteroid.transform.position).normalized;
            // Adding the spread before normalizing only tilts the aim, so speed still depends only
            // on speedMult and the random 3 to 6 range.
            vel += randDir;
            vel = vel.normalized;

            asteroid.rigidbody.velocity = speedMult * vel * Random.Range(3f, 6f);
            asteroid.rigidbody.angularVelocity = Random.onUnitSphere * 1f;
        }

        Invoke("spawnAsteroid", rnd);
    }
}
