/*
 * Removes its object once Update has run more than 50 frames.
 */
using UnityEngine;

public class saving : MonoBehaviour {
	int i;
	void Update() {
		i++;
		if(i>50) Destroy(gameObject);
	}
}
