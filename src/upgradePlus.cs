using UnityEngine;

public class upgradePlus : MonoBehaviour {
	public string varName;
	public float cost;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
