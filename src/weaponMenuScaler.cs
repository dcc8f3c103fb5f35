/*
 * Each frame scales the object to 0.07 of the player parent's y scale, doubled on x, times aspect.
 */
using UnityEngine;

public class weaponMenuScaler : MonoBehaviour {
	public Vector3 aspect = new Vector3(1,1,1);

	void Start () {}

	void Update () {
		float size = GameObject.FindGameObjectWithTag("Player").transform.parent.localScale.y*0.07f;
		Vector3 myScale = new Vector3(size*2, size, size);
		myScale = Vector3.Scale(myScale, aspect);
		transform.localScale = myScale;
	}
}
