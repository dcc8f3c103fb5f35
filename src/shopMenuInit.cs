/*
 * Prepares the shop menu on start: it gives the button handler the equipped and title objects,
 * then presses the buttons for the player's current left and right shot types.
 */
using UnityEngine;

public class shopMenuInit : MonoBehaviour {
	int leftShot; int rightShot;
	private playerController player;
	buttonHandler bh;
	
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<playerController>();
		bh = GameObject.Find("menuHandler").GetComponent<buttonHandler>();
		rightShot = (int)player.rightShotType;
		leftShot = (int)player.leftShotType;
		bh.leftEquipped = GameObject.Find("LeftEquipped");
		bh.rightEquipped = GameObject.Find("RightEquipped");
		bh.leftTitle = GameObject.Find("LeftMenuTitle");
		bh.rightTitle = GameObject.Find("RightMenuTitle");
		// Cases 0 to 3 press the laser, missile, bounce and black hole buttons, and any other
		// value presses none.
		switch(leftShot) {
		case 0: bh.onButton("leftLaser"); break;
		case 1: bh.onButton("leftMissile"); break;
		case 2: bh.onButton("leftBounce"); break;
		case 3: bh.onButton("leftBlackhole"); break;
		}
		switch(rightShot) {
		case 0: bh.onButton("rightLaser"); break;
		case 1: bh.onButton("rightMissile"); break;
		case 2: bh.onButton("rightBounce"); break;
		case 3: bh.onButton("rightBlackhole"); break;
		}
	}
}
