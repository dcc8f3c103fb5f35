/*
 * Each frame, copies the player's money into the public money field and applies the grandparent
 * aspect correction. It writes the money to the TextMesh tagged hudTextTag, which need not be on
 * this object.
 */
using UnityEngine;

public class hudTextControl : MonoBehaviour {

	private TextMesh hud;
	public float money;
	
	public GameObject shipHealthBar;
	public GameObject earfHealthBar;
	
	private playerController player;
	
	// Use this for initialization
	void Start () {
		hud = GameObject.FindGameObjectWithTag("hudTextTag").GetComponent<TextMesh>();
		player = (playerController)GameObject.FindObjectOfType(typeof(playerController));

	}
	
	// Update is called once per frame
	void Update () {
		money = player.money;
		Vector3 parentScale = gameObject.transform.parent.parent.localScale;
		Vector3 newScale = new Vector3(1,1,1);
		// For example, a grandparent scale of x 2, y 1 gives a y scale of 2.
		newScale.y = parentScale.x/parentScale.y;
		transform.localScale = newScale;

		// "F2" gives two decimals, so 12.5 shows as "12.50".
		hud.text = money.ToString("F2");
	}
}
