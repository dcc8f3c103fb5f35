using UnityEngine;

public class laserImpact : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0,0,0);
		Destroy(gameObject, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate() {
		transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
		renderer.material.SetVector("_TintColor", renderer.material.GetVector("_TintColor")-new Vector4(0,0,0,0.04f));
	}
}
