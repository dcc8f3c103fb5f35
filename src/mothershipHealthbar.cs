using UnityEngine;

public class mothershipHealthbar : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		float newClip = 0;
		GameObject ship = GameObject.Find("Mothership(Clone)");
		if (ship != null) {
			newClip = ship.GetComponent<DamageController>().health/2000f;
		}
		
		gameObject.renderer.material.SetFloat("_Clip", newClip);
	}
}
