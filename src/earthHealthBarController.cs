using UnityEngine;

public class earthHealthBarController : MonoBehaviour {
	
	private EarthBehavior earth;
	
	// Use this for initialization
	void Start () {
		earth = GameObject.FindGameObjectWithTag("earf").GetComponent<EarthBehavior>();
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.renderer.material.SetFloat("_Clip", earth.health/earth.maxHealth);
	}
}
