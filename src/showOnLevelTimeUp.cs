/*
 * Shows this renderer once the elapsed level time reaches levelEnd and hides it before then. On
 * "level1.txt" its visibility is left as it is.
 */
using UnityEngine;

public class showOnLevelTimeUp : MonoBehaviour {

	private playerController player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<playerController>();
	}
	
	// Update is called once per frame
	void Update () {
		// For example, 30 seconds into a 60-second level gives 0.5.
		float normalizedTime = (Time.time-player.levelStart)/player.levelEnd;
		var loader = (LevelLoader)GameObject.FindObjectOfType(typeof(LevelLoader));
		string myLevel = loader.GetComponent<LevelLoader>().levelFile;
		
		if (myLevel != "level1.txt") {
			if (normalizedTime >= 1) {
				renderer.enabled = true;
			}
			else {
				renderer.enabled = false;
			}
		}
	}
}
