/*
 * Loads a plain-text level from the levels folder under the application's data path, clears the
 * previous level's objects and creates configured spawner prefabs from each line of the file. The
 * first line sets the level length on the player's controller, and the second names the next file.
 * Each later line is a comma-separated record keyed by spawner kind. Shortly after loading, an
 * intro panel is placed in front of the player and time is frozen, with the player's progress
 * saved first on saving levels. A file name containing "end" instead shows a victory message and
 * then calls the player's end-game routine.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	public string levelFile;

	public GameObject AsteroidSpawner;
	public GameObject ScoutSpawner;
	public GameObject BruteSpawner;
	public GameObject EliteSpawner;
	public GameObject MothershipSpawner;
	/// <summary>
	/// Raw lines of the current level file, split on newline characters.
	/// </summary>
	private string[] lines;
	private float levelTime;

	public string nextFile;
	/// <summary>
	/// Set by CreateLevelIntro from the file name; the default case leaves the previous value in
	/// place.
	/// </summary>
	private bool save = false;
	/// <summary>
	/// When true, the next intro on a saving level skips writing the save once and resets this flag
	/// to false.
	/// </summary>
	public bool loaded = false;

	public GameObject saving;
	public GameObject weaponMenu;
	public GameObject instructions;
	public GameObject opener;
	public GameObject levelIntroBlerb;
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	/// <summary>
	/// Added to both minTime and maxTime of scout, brute and elite spawners only. For example, min
	/// 1 and max 3 with spawnMod 0.5 become 1.5 and 3.5.
	/// </summary>
	public float spawnMod;

	void Start () {
		loadLevel (levelFile);
	}

	/// <summary>
	/// Places the menu 0.5 along z from the player, rotated 90° about x and 180° about y. It sets
	/// timeScale to 0, so timed and physics updates stop until something restores the scale.
	/// </summary>
	public void createWeaponMenu(){
		Instantiate (weaponMenu,
			            GameObject.FindGameObjectWithTag ("Player").transform.position + new Vector3 (0, 0, 0.5f),
			            Quaternion.identity * Quaternion.Euler (90f, 180f, 0));
		Time.timeScale = 0f;
	}

	public void CreateLevelIntro(){
		GameObject blerb = null;
		// Picks the intro panel by exact file name. An unmatched name leaves blerb null.
		switch (levelFile) {			
		case "opening.txt":
			save = false;
			blerb = opener;
			break;
		case "level1.txt":
			save = true;
			// Level 1 also gets the general intro panel, at its own z offset.
			Instantiate (levelIntroBlerb,
				GameObject.FindGameObjectWithTag ("Player").transform.position + new Vector3 (0, 0, 0.1f),
				Quaternion.identity * Quaternion.Euler (90f, 180f, 0));
			blerb = level1;
			break;
		case "level2.txt":
			save = true;
			blerb = level2;
			break;
		case "level3.txt":
			save = true;
			blerb = level3;
			break;
		case "level4.txt":
			save = true;
			blerb = level4;
			break;
		case "level5.txt":
			save = true;
			blerb = level5;
			break;
		case "demo.txt":
			save = false;
			blerb = instructions;
			break;
		default:
			break;
		}
		// A save is written only on levels marked for saving, and only when the level was not
		// flagged as loaded.
		if(save){
			if(!loaded){
				// Level 1 still saves but does not show the saving indicator.
				if(levelFile != "level1.txt"){
					Instantiate (saving,
						         GameObject.FindGameObjectWithTag ("Player").transform.position + new Vector3 (0, 0, 0.001f),
						         Quaternion.identity * Quaternion.Euler (90f, 180f, 0));
				}
				// BeginSaveWrite is called before SaveGame, and this order is kept.
				GameObject.FindGameObjectWithTag ("Player").GetComponent<playerController> ().BeginSaveWrite ();
				GameObject.FindGameObjectWithTag ("Player").GetComponent<playerController> ().SaveGame();
			}else{
				loaded = false;
			}
		}
		// The offsets 0.001, 0.1, 0.25 and 0.5 used in this class keep the indicator, intro and
		// menu objects from sitting at the same spot.
		Instantiate (blerb,
			GameObject.FindGameObjectWithTag ("Player").transform.position + new Vector3 (0, 0, 0.25f),
			Quaternion.identity * Quaternion.Euler (90f, 180f, 0));
		Time.timeScale = 0f;
	}

	private void CreateGameSummary(){
		GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>().EndGame();
	}

	public void loadLevel(string fileName){
		// Objects from the previous level are removed before any new spawners are created.
		cleanUp ();
		// This is a substring test, so any name that contains "end" anywhere counts as the end of
		// the game.
		if (!fileName.Contains ("end")) {
			// Delayed by 0.1 seconds, so the intro runs after the parsing below has finished and
			// timeScale is still running.
			Invoke ("CreateLevelIntro", .1f);
			//https://unity3d.com/learn/tutorials/topics/scripting/loading-levels-and-persisting-data
			StreamReader reader = new StreamReader (Application.dataPath + "/levels/" + fileName);
			if (reader != null) {
				lines = reader.ReadToEnd ().Split ("\n" [0]);
				reader.Close ();
				// The invariant culture makes "12.5" parse the same on every system locale.
				levelTime = float.Parse (lines [0], CultureInfo.InvariantCulture);
				playerController manager = GameObject.FindGameObjectWithTag ("Player").GetComponent<playerController> ();
				manager.levelEnd = levelTime;
				nextFile = lines [1];
				// Records start at index 2. For example, "scoutSpawner,0,0,10,1,3,5,60,Player"
				// gives position (0,0,10), min 1, max 3, start 5, stop 60 and target "Player".
				// Blank lines and unknown keys fall through to default and are skipped.
				for (int ii = 2; ii < lines.Length; ii++) {
					string[] entry = lines [ii].Split ("," [0]);
					switch (entry [0]) {
					case "asteroidSpawner":
						initAsteroidSpawner (float.Parse (entry [1], CultureInfo.InvariantCulture), float.Parse (entry [2], CultureInfo.InvariantCulture), float.Parse (entry [3], CultureInfo.InvariantCulture), float.Parse (entry [4], CultureInfo.InvariantCulture), float.Parse (entry [5], CultureInfo.InvariantCulture), float.Parse (entry [6], CultureInfo.InvariantCulture), float.Parse (entry [7], CultureInfo.InvariantCulture), entry [8]);
						break;
					case "scoutSpawner":
						initScoutSpawner (float.Parse (entry [1], CultureInfo.InvariantCulture), float.Parse (entry [2], CultureInfo.InvariantCulture), float.Parse (entry [3], CultureInfo.InvariantCulture), float.Parse (entry [4], CultureInfo.InvariantCulture), float.Parse (entry [5], CultureInfo.InvariantCulture), float.Parse (entry [6], CultureInfo.InvariantCulture), float.Parse (entry [7], CultureInfo.InvariantCulture), entry [8]);
						break;
					case "bruteSpawner":
						initBruteSpawner (float.Parse (entry [1], CultureInfo.InvariantCulture), float.Parse (entry [2], CultureInfo.InvariantCulture), float.Parse (entry [3], CultureInfo.InvariantCulture), float.Parse (entry [4], CultureInfo.InvariantCulture), float.Parse (entry [5], CultureInfo.InvariantCulture), float.Parse (entry [6], CultureInfo.InvariantCulture), float.Parse (entry [7], CultureInfo.InvariantCulture), entry [8]);
						break;
					case "eliteSpawner":
						initEliteSpawner (float.Parse (entry [1], CultureInfo.InvariantCulture), float.Parse (entry [2], CultureInfo.InvariantCulture), float.Parse (entry [3], CultureInfo.InvariantCulture), float.Parse (entry [4], CultureInfo.InvariantCulture), float.Parse (entry [5], CultureInfo.InvariantCulture), float.Parse (entry [6], CultureInfo.InvariantCulture), float.Parse (entry [7], CultureInfo.InvariantCulture), entry [8]);
						break;
					case "mothershipSpawner":
						// Mothership records use only four numbers: the position and the start
						// time.
						initMothershipSpawner (float.Parse (entry [1], CultureInfo.InvariantCulture), float.Parse (entry [2], CultureInfo.InvariantCulture), float.Parse (entry [3], CultureInfo.InvariantCulture), float.Parse (entry [4], CultureInfo.InvariantCulture));
						break;
					default:
						break;
					}
				}
			}
		} else {
			// Needs an object tagged "Output" with a TextMesh. The summary follows after 3 seconds
			// of scaled time.
			GameObject.FindGameObjectWithTag ("Output").GetComponent<TextMesh> ().text = "You beat the game!";
			Invoke ("CreateGameSummary", 3f);
		}
	}

	/// <summary>
	/// Asteroid timings are used as given, with no spawnMod added. If the prefab is unassigned, a
	/// message is printed and nothing is spawned.
	/// </summary>
	private void initAsteroidSpawner(float x, float y, float z, float min, float max, float start, float stop, string target){
		if(AsteroidSpawner != null){
			Vector3 spawnPos = new Vector3 (x, y, z);
			GameObject go = (GameObject)Instantiate (AsteroidSpawner, spawnPos, Quaternion.identity);
			asteroidSpawner spawner = go.GetComponent<asteroidSpawner> ();
			spawner.minTime = min;
			spawner.maxTime = max;
			spawner.startTime = start;
			spawner.endTime = stop;
			spawner.target = target;
		}else{
			print ("No Spawner Defined");
		}
	}

	private void initScoutSpawner(float x, float y, float z, float min, float max, float start, float stop, string target){
		if(ScoutSpawner != null){
			Vector3 spawnPos = new Vector3 (x, y, z);
			GameObject go = (GameObject)Instantiate (ScoutSpawner, spawnPos, Quaternion.identity);
			ScoutSpawner spawner = go.GetComponent<ScoutSpawner> ();
			spawner.minTime = min + spawnMod;
			spawner.maxTime = max + spawnMod;
			spawner.startTime = start;
			spawner.endTime = stop;
			spawner.target = target;
		}else{
			print ("No Spawner Defined");
		}
	}

	private void initBruteSpawner(float x, float y, float z, float min, float max, float start, float stop, string target){
		if(BruteSpawner != null){
			Vector3 spawnPos = new Vector3 (x, y, z);
			GameObject go = (GameObject)Instantiate (BruteSpawner, spawnPos, Quaternion.identity);
			BruteSpawner spawner = go.GetComponent<BruteSpawner> ();
			spawner.minTime = min + spawnMod;
			spawner.maxTime = max + spawnMod;
			spawner.startTime = start;
			spawner.endTime = stop;
			spawner.target = target;
		}else{
			print ("No Spawner Defined");
		}
	}

	private void initEliteSpawner(float x, float y, float z, float min, float max, float start, float stop, string target){
		if(EliteSpawner != null){
			Vector3 spawnPos = new Vector3 (x, y, z);
			GameObject go = (GameObject)Instantiate (EliteSpawner, spawnPos, Quaternion.identity);
			EliteSpawner spawner = go.GetComponent<EliteSpawner> ();
			spawner.minTime = min + spawnMod;
			spawner.maxTime = max + spawnMod;
			spawner.startTime = start;
			spawner.endTime = stop;
			spawner.target = target;
		}else{
			print ("No Spawner Defined");
		}
	}

	/// <summary>
	/// Only the start time is set on the mothership spawner, and its other fields keep their prefab
	/// values.
	/// </summary>
	private void initMothershipSpawner(float x, float y, float z, float start){
		if(MothershipSpawner != null){
			Vector3 spawnPos = new Vector3 (x, y, z);
			GameObject go = (GameObject)Instantiate (MothershipSpawner, spawnPos, Quaternion.identity);
			MothershipSpawner spawner = go.GetComponent<MothershipSpawner> ();
			spawner.startTime = start;
		}else{
			print ("No Spawner Defined");
		}
	}

	/// <summary>
	/// Destroy is deferred, so these objects remain until the end of the current frame.
	/// </summary>
	public void cleanUp(){
		//destroy all gameobjects with tag 'destroyable'
		GameObject[] shootables = GameObject.FindGameObjectsWithTag("destroyable");
		foreach(var go in shootables){
			Object.Destroy(go);
		}
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("spawner");
		foreach(var go in spawners){
			Object.Destroy(go);
		}

		GameObject[] projectiles = GameObject.FindGameObjectsWithTag("Projectile");
		foreach(var go in projectiles){
			Object.Destroy(go);
		}

		GameObject[] particles = GameObject.FindGameObjectsWithTag("effects");
		foreach(var go in particles){
			Object.Destroy(go);
		}

		// Particle systems that survive the tag sweep are cleared so that stray particles from the
		// last level vanish.
		Object[] effects = Object.FindObjectsOfType(typeof(ParticleSystem));
		for (int ii = 0; ii < effects.Length; ii++) {
			var effect = (ParticleSystem)effects [ii];
			effect.Clear ();
		}
	}
}
