/*
 * Each frame, scrolls every named texture property by scrollFactor and wraps the offsets back into
 * a single tile.
 */
using UnityEngine;

public class textureScroll : MonoBehaviour {

	public string[] textures;
	public Vector2 scrollFactor;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		foreach (string s in textures) {
			gameObject.renderer.material.SetTextureOffset(s, gameObject.renderer.material.GetTextureOffset(s) + scrollFactor);
			Vector2 offset = gameObject.renderer.material.GetTextureOffset(s);
			// C# % keeps the sign of the dividend, so 1.25 wraps to 0.25 and -1.25 to -0.25.
			offset.x %= 1.0f;
			offset.y %= 1.0f;
			gameObject.renderer.material.SetTextureOffset(s, offset);
		}
	}
}
