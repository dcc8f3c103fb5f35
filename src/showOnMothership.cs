using UnityEngine;

public class showOnMothership : MonoBehaviour {

	public bool invert;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(FindObjectOfType(typeof(MothershipBehavior))) {
			renderer.enabled = !invert;
		}
		else {
			renderer.enabled = invert;
		}
	}
}
