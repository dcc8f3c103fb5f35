/*
 * Holds health for enemies and projectiles; other scripts subtract from health directly, and
 * Update checks it every frame. At zero or below, the player is paid reward times a multiplier,
 * and the kill counter matching the attached behavior is incremented. Unless willDetonate is set,
 * the object then shows an explosion, or a shatter effect for asteroids, and is destroyed.
 */
using UnityEngine;

public class DamageController : MonoBehaviour {

    public float health = 2.0f;

    public float reward;

    playerController player;
    float moneyMuliplier;

    public bool willDetonate = false;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>();
        if (player != null)
        {
            // Each level of hullMoneyRate adds 25%. For example, a rate of 2 gives 1.5, so a
            // reward of 7 pays 10.5.
            moneyMuliplier = 1 + player.hullMoneyRate * 0.25f;
        }
        else
        {
            moneyMuliplier = 1;
        }
    }
	
	void Update ()
	{
		if(health <= 0)
		{
		    if(player != null)
            {
				player.money += reward * moneyMuliplier;

                if (GetComponent<AsteroidBehavior>() != null)
                {
                    player.asteroidsKilled++;
                }
                else if (GetComponent<ScoutBehavior>() != null)
                {
                    player.scoutsKilled++;
                }
                else if (GetComponent<BruteBehavior>() != null)
                {
                    player.brutesKilled++;
                }
                else if (GetComponent<EliteBehavior>() != null)
                {
                    player.elitesKilled++;
                }
            }

            // Bombs and missiles set willDetonate and remove themselves through their own
            // Detonate.
            if(!willDetonate)
            {
                if (!GetComponent<AsteroidBehavior>())
                {
                    // The explosion size is the smallest dimension of the renderer's bounds.
                    GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createExplosion(transform.position, Mathf.Min((new float[] { renderer.bounds.size.x, renderer.bounds.size.y, renderer.bounds.size.z })), 0.02f);
                }
                else
                {
                    GameObject.Find("effectsFactory").GetComponent<effectsFactory>().asteroidExplode(transform.position, transform.rotation, gameObject.GetComponent<MeshFilter>().mesh, this.renderer.material);
                }
                Destroy(gameObject);
            }
		}
	}
}
