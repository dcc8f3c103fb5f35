using UnityEngine;

public class levelProgressBar : MonoBehaviour {

	private playerController player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<playerController>();
	}
	
	// Update is called once per frame
	void Update () {
		// update thickness of clip
		float normalizedTime = (Time.time-player.levelStart)/player.levelEnd;
		gameObject.renderer.material.SetFloat("_Clip", normalizedTime);
	}
}
