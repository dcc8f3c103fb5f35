/*
 * Each frame, offsets the stretch of the grandparent's aspect ratio and shows the level file name
 * from LevelLoader without its last four characters. Names containing "end" are skipped.
 */
using UnityEngine;

public class hudLevelText : MonoBehaviour {

	private TextMesh text;
	
	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 parentScale = gameObject.transform.parent.parent.localScale;
		Vector3 newScale = new Vector3(1,1,1);
		newScale.y = parentScale.x/parentScale.y;
		transform.localScale = newScale;
		
		var loader = (LevelLoader)GameObject.FindObjectOfType(typeof(LevelLoader));
		string myLevel = loader.GetComponent<LevelLoader>().levelFile;
		if (!myLevel.Contains("end")) {
			// For example, "level2.txt" becomes "level2".
			text.text = myLevel.Remove(myLevel.Length-4);
		}
	}
}
