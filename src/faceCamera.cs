using UnityEngine;

public class faceCamera : MonoBehaviour {

	public Vector3 up;
	GameObject m_Camera;
	
	void Start() {
		m_Camera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	void Update() {
		// Make the Sprite face the camera at all times
		transform.LookAt( m_Camera.transform.position , up);
		transform.Rotate(0, 90, 90);
	}
}
