using UnityEngine;

public class constRotate : MonoBehaviour {
	
	public Vector3 angs;
	public bool world = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (world) {
			transform.Rotate(angs, Space.World);
		}
		else {
			transform.Rotate(angs, Space.Self);	
		}
	}
	
	void FixedUpdate() {
	}
}
