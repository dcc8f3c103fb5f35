/*
 * Moves a selection marker onto the left-hand weapon icon that matches the player's current left
 * shot type.
 */
using UnityEngine;

public class leftWeaponSelect : MonoBehaviour {
	private playerController player;
	private Vector3[] positions = new Vector3[4];
	void Start() {
		player = GameObject.FindWithTag("Player").GetComponent<playerController>();
	}
	void Update () {
		// Icon positions are read by name every frame and stored at each shot type's enum index,
		// so the marker follows icons that move.
		positions[(int)playerController.shotTypes.laser] = GameObject.Find("leftLaser").transform.position;
		positions[(int)playerController.shotTypes.missile] = GameObject.Find("leftMissile").transform.position;
		positions[(int)playerController.shotTypes.ball] = GameObject.Find("leftBounce").transform.position;
		positions[(int)playerController.shotTypes.blackHole] = GameObject.Find("leftBlackhole").transform.position;
		if(player!=null) {
			playerController.shotTypes shotType = player.leftShotType;
			transform.position = positions[(int)shotType] + new Vector3(0,0,-0.18f);
		}
	}
}
