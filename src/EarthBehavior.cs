/*
 * Holds the Earth's health. FixedUpdate spins the Earth slowly and regenerates health up to
 * maxHealth. Update drives a shader fade from the damage taken and flags the player's levelOver at
 * zero.
 */
using UnityEngine;

public class EarthBehavior : MonoBehaviour {

    public float maxHealth = 160f;
	public float health = 160f;
	public float healthRegen;
	public float damageResistance;

	void Update ()
	{
		if(health <= 0)
		{
	       GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>().levelOver = true;
		}

		// The fade is the fraction of health lost; for example, 40 of 160 gives 0.75.
		gameObject.renderer.material.SetFloat("_FadeAmount", (maxHealth - health) / maxHealth);
	}

	void FixedUpdate () 
	{
		transform.Rotate(new Vector3(0, 0.1f, 0));
		
		if(health < maxHealth)
		{
			health += healthRegen;
		}
		
		if(health > maxHealth)
		{
			health = maxHealth;
		}
	}
}
