using UnityEngine;

public class scrollCredits : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("RollCredits", 2);
	}
	void RollCredits() {
		rigidbody.velocity = new Vector3(0,0.3f,0);
	}
}
