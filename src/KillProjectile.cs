using UnityEngine;

public class KillProjectile : MonoBehaviour {

	public float life = 4;

	// Use this for initialization
	void Start () {
		Invoke("Kill", life);
	}

	void Kill() {
		Destroy(gameObject);
	}
}
