using UnityEngine;

public class menuScaler : MonoBehaviour {
	public Vector3 aspect = new Vector3(1,1,1);

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
		float size = GameObject.FindGameObjectWithTag("Player").transform.parent.localScale.y*0.07f;
		Vector3 myScale = new Vector3(size, size, size);
		myScale = Vector3.Scale(myScale, aspect);
		transform.localScale = myScale;
	}
}
