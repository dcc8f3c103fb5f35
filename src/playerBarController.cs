using UnityEngine;

// a HUD bar of the player's: the hull's health, or the left or right hand's cooldown
public class playerBarController : MonoBehaviour {
	
	public string bar = "health";	// "health", "left" or "right"
	
	private playerController player;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>();
	}
	
	// Update is called once per frame
	void Update () {
		float clip = bar == "left" ? player.leftCooldownFactor : bar == "right" ? player.rightCooldownFactor : player.health/player.maxHealth;
		gameObject.renderer.material.SetFloat("_Clip", clip);
	}
}
