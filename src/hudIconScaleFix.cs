using UnityEngine;

public class hudIconScaleFix : MonoBehaviour {

	private Vector3 scale;

	// Use this for initialization
	void Start () {
		scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.GetComponent<TextMesh>()) { // if this is a text control
			Vector3 parentScale = gameObject.transform.parent.parent.localScale;
			Vector3 newScale = new Vector3(1,1,1);
			newScale.y = parentScale.x/parentScale.y;
			transform.localScale = newScale;
		}
		else {
			Vector3 parentScale = gameObject.transform.parent.parent.localScale;
			Vector3 newScale = scale;
			newScale.z *= (1.0f/(parentScale.y/parentScale.x));
			transform.localScale = newScale;
		}
	}
}
