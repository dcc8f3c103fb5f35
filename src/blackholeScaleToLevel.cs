using UnityEngine;

public class blackholeScaleToLevel : MonoBehaviour {

	private playerController player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<playerController>();
	}
	
	// Update is called once per frame
	void Update () {
		var size = new Vector3(player.blackHoleRadiusLevel*1+7, 0.1f, player.blackHoleRadiusLevel*1+7);
		transform.localScale =  size*4;
	}
}
