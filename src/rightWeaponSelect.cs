/*
 * Moves a selection marker onto the right-hand weapon icon that matches the player's current right
 * shot type.
 */
using UnityEngine;

public class rightWeaponSelect : MonoBehaviour {
	private playerController player;
	private Vector3[] positions = new Vector3[4];
	void Start() {
		player = GameObject.FindWithTag("Player").GetComponent<playerController>();
	}
	void Update () {
		positions[(int)playerController.shotTypes.laser] = GameObject.Find("rightLaser").transform.position;
		positions[(int)playerController.shotTypes.missile] = GameObject.Find("rightMissile").transform.position;
		positions[(int)playerController.shotTypes.ball] = GameObject.Find("rightBounce").transform.position;
		positions[(int)playerController.shotTypes.blackHole] = GameObject.Find("rightBlackhole").transform.position;
		if(player!=null) {
			playerController.shotTypes shotType = player.rightShotType;
			// The marker only moves when a player was found, and it sits 0.18 units toward
			// negative z from the selected icon so that it does not coincide with the icon.
			transform.position = positions[(int)shotType] + new Vector3(0,0,-0.18f);
		}
	}
}
