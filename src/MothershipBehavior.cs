/*
 * Runs the boss mothership as a stage machine driven by its health. Update turns the remaining
 * health fraction into a stage number, and EnterStage sets the weapons, the targets, the flight
 * anchor and the enemy-spawner timings for that stage. FixedUpdate flies toward flightTarget and
 * turns toward fireTarget, and EnterStage switches both between the player and Earth. Bombs,
 * missiles and death rays are Invoke chains that reschedule themselves and read the shared fields
 * on each call, so a later stage changes the rate and target of a running chain. Health at or
 * below zero passes the level.
 */
using UnityEngine;

public class MothershipBehavior : MonoBehaviour {

	public AudioClip[] enemySpawnSounds;
	public AudioClip[] missileSounds;
	public AudioClip[] bombSounds;
	public AudioClip deathrayChargeSound;
	public AudioClip[] deathrayFireSounds;
	public AudioClip changeStateSound;

	/// <summary>
	/// Shared with the damage system. Its health is read every frame, and it is set to 0 here when
	/// the ship rams the player or Earth.
	/// </summary>
	DamageController self;
	public GameObject missile;
	public GameObject bomb;
	public GameObject ScoutSpawner; 
	public GameObject BruteSpawner; 
	public GameObject EliteSpawner; 
	public GameObject deathrayCharge;
	public GameObject deathrayProjectile;

	float maxHealth;
	float curHealth;
	bool fireWeapons = false;
	/// <summary>
	/// Largest distance from the ship to fireTarget at which missiles and bombs launch. Out of
	/// range, the shot is skipped but its chain still reschedules.
	/// </summary>
	float range = 90;
	float fireRate;
	GameObject player;
	GameObject earth;
	GameObject fireTarget;
	/// <summary>
	/// Passed to each new enemy spawner as its target name. It keeps its last value until a stage
	/// assigns it again.
	/// </summary>
	string spawnTarget;
	GameObject flightTarget;
	GameObject PlayerCenter;
	GameObject EarthCenter;

	/// <summary>
	/// Hysteresis flag for FixedUpdate. It is set within 3 units of flightTarget and cleared beyond
	/// 8 units, so the ship switches between approach and hover at two separate distances.
	/// </summary>
	bool atTarget = false;
	Vector3 tpos;
	Vector3 tdir;

	/// <summary>
	/// Current phase, starting at 1. Update advances it on health thresholds, and shootDeathray
	/// advances it from 3 to 4 and from 8 to 9.
	/// </summary>
	int stage = 1;

	/// <summary>
	/// Base minimum and maximum spawn intervals given to new spawners, each offset by spawnMod.
	/// </summary>
	float min;
	float max;

	/// <summary>
	/// Added to fireRate for every missile and bomb interval. Start sets it to half of spawnMod,
	/// capped at 0.75.
	/// </summary>
	float fireMod;
	float spawnMod;

	/// <summary>
	/// Death-ray repeat state. deathrayReps counts the extra shots left; 42 means repeat with no
	/// end, because shootDeathray only decrements values below 42. Each repeat waits
	/// deathrayRepDelay plus up to deathrayDelayRandomFactor seconds.
	/// </summary>
	float deathrayRepDelay = 1f;
	int deathrayReps = 0;

	float deathrayDelayRandomFactor = 0f;

	/// <summary>
	/// maxHealth keeps the starting health so that Update can work in fractions. Example:
	/// earthSpawnMod 1 plus playerSpawnMod 1 gives spawnMod 2 and fireMod 1, which is clamped to
	/// 0.75.
	/// </summary>
	void Start () {
		self = gameObject.GetComponent<DamageController>();
		self.willDetonate = true;
		maxHealth = self.health;
		player = GameObject.FindGameObjectWithTag("Player");

		playerController player_controller = player.GetComponent<playerController>();
		spawnMod = player_controller.earthSpawnMod + player_controller.playerSpawnMod;
		fireMod = spawnMod * 0.5f;
		if(fireMod >0.75f){fireMod = 0.75f;}

		earth = GameObject.FindGameObjectWithTag("earf");
		PlayerCenter = GameObject.FindGameObjectWithTag("MothershipPlayerCenter");
		EarthCenter = GameObject.FindGameObjectWithTag("MothershipEarthCenter");
		flightTarget = PlayerCenter;
		// Stage 1 starts the bomb and missile chains against the player.
		EnterStage();
	}

	void FixedUpdate () {
		// Destroy takes effect at the end of the frame, so the steering code below still runs
		// during this step.
		if(self.health <= 0){
			player.GetComponent<playerController>().levelPassed = true;
			player.GetComponent<playerController>().levelOver = true;
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().GetComponent<LevelLoader>().cleanUp();
			GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createMothershipDeath(transform.position,transform.rotation);
			Destroy(gameObject);
		}

		// Slerps 0.5% per step toward a rotation whose local −Z faces fireTarget, which gives a
		// slow turn.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(fireTarget.transform.position-transform.position)* Quaternion.Euler(0,180,0), .005f);
		tpos = flightTarget.transform.position;
		// In approach mode the ship pushes toward flightTarget. The 0.96 velocity factor on each
		// step limits how much speed the large force can build.
		if(!atTarget){
			tdir = (tpos-transform.position).normalized;
			rigidbody.AddForce(500000 * tdir);
			rigidbody.velocity *= .96f;
			if((tpos-transform.position).magnitude < 3){
				atTarget = true;
			}
		}else{
			// In hover mode the ship pushes in a random direction each step until it has drifted
			// more than 8 units away, then approach resumes.
			tdir = Random.insideUnitSphere;
			rigidbody.AddForce(500000 * tdir);
			rigidbody.velocity *= .96f;
			if((tpos-transform.position).magnitude > 8){
				atTarget = false;
			}
		}
	}

	void Update () {
		// Fraction of the starting health. For example, 450 of 500 gives 0.9, which enters stage
		// 2.
		curHealth = self.health/maxHealth;

		// The else-if chain enters at most one stage per frame. A drop from 1.0 to 0.5 enters
		// stages 2, 3, 5, 6 and 7 on successive frames. These guards skip stages 4 and 9, which
		// only shootDeathray enters.
		if(curHealth <=.9 && stage<2){
			stage = 2;
			EnterStage();
		}else if(curHealth <= .82 && stage<3){
			stage = 3;
			EnterStage();
		}else if(curHealth <= .73 && stage<5){
			stage = 5;
			EnterStage();
		}else if(curHealth <= .64 && stage<6){
			stage = 6;
			EnterStage();
		}else if(curHealth <= .52 && stage<7){
			stage = 7;
			EnterStage();
		}else if(curHealth <= .4 && stage<8){
			stage = 8;
			EnterStage();
		}else if(curHealth <= .25 && stage<10){
			stage = 10;
			EnterStage();
		}else if(curHealth <= .1 && stage<11){
			stage = 11;
			EnterStage();
		}else if (curHealth <= .05 && stage<12){
			stage = 12;
			EnterStage();
		}
	}

	/// <summary>
	/// Plays the transition sound and sets up the current stage. It does not cancel Invokes still
	/// pending from earlier stages.
	/// </summary>
	void EnterStage(){
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(transform.position, changeStateSound, 1);
		switch(stage)
		{
			case 1:
				fireWeapons = true;
			    fireRate=3.5f;
			    fireTarget = player;
			  	FireBomb();
			    FireMissile();
				break;
			// With fireWeapons false, each running bomb and missile chain stops at its next call
			// instead of rescheduling. The three spawners start 0, 1.5 and 3 seconds apart.
			case 2:
				fireWeapons = false;
				spawnTarget = "Player";

                min=7;
                max=11;
                InitScoutSpawner();
                Invoke("InitBruteSpawner",1.5f);
                Invoke("InitEliteSpawner",3f);
				break;
			case 3:
			    // Destroys every object tagged spawner that has no asteroidSpawner, which removes
			    // the enemy spawners. A single death ray follows (deathrayReps 0), and when it
			    // fires shootDeathray enters stage 4.
			    foreach(var spawner in GameObject.FindGameObjectsWithTag("spawner")){
			    	if(spawner.GetComponent<asteroidSpawner>() == null){
			    		Destroy(spawner);
			    	}
				}
                deathrayReps = 0;
                deathrayRepDelay = 0;
                deathrayDelayRandomFactor = 0;
				FireOmega(3f);
				break;
			// Reached only from shootDeathray. New bomb and missile chains aimed at Earth start
			// after 6 seconds.
			case 4:
				flightTarget=EarthCenter;
			    fireTarget=earth;
			    fireRate=4.5f;
			    fireWeapons=true;
			    Invoke("FireBomb",6f);
				Invoke("FireMissile",6f);
				break;
			// Spawn intervals become 9 to 13 seconds plus spawnMod, with enemies aimed at Earth.
			case 5:
				fireWeapons = false;
				spawnTarget = "Earth";

                min=9;
                max=13;
                InitScoutSpawner();
                Invoke("InitBruteSpawner",1.5f);
                Invoke("InitEliteSpawner",3f);
				break;
			case 6:
			    foreach(var spawner in GameObject.FindGameObjectsWithTag("spawner")){
			    	if(spawner.GetComponent<asteroidSpawner>() == null){
			    		Destroy(spawner);
			    	}
				}
                // Returns to the player and fires faster: with fireMod 0.5, each new chain repeats
                // every 1.75 seconds.
                flightTarget=PlayerCenter;
                fireTarget=player;
                fireRate=1.25f;
                fireWeapons=true;
                Invoke("FireBomb",4);
                Invoke("FireMissile",4);
				break;
			// Leaves fireWeapons and fireTarget as they are. Running chains keep shooting the
			// player at the slower 3.5 rate while the ship flies to Earth. Spawners start after 6
			// seconds, and spawnTarget stays Earth from stage 5.
			case 7:
				flightTarget=EarthCenter;
				fireRate = 3.5f;

                min=10;
                max=13;
                Invoke("InitScoutSpawner",6);
                Invoke("InitBruteSpawner",7.5f);
                Invoke("InitEliteSpawner",9);
				break;
			case 8:
                fireWeapons = false;
			    foreach(var spawner in GameObject.FindGameObjectsWithTag("spawner")){
			    	if(spawner.GetComponent<asteroidSpawner>() == null){
			    		Destroy(spawner);
			    	}
				}
                // One repeat gives two rays. The first ray decrements deathrayReps to 0 and calls
                // FireOmega again; the second ray finds 0 and enters stage 9.
                deathrayReps = 1;
                deathrayRepDelay = 2.5f;
                deathrayDelayRandomFactor = .5f;
                FireOmega(2.5f);
				break;
			// Only min changes here, so spawners use 10 up to the max of 13 that stage 7 left.
			case 9:
	            flightTarget=EarthCenter;
                fireTarget=earth;
                fireRate=6;
                fireWeapons=true;
                min=10;
                Invoke("FireBomb",6f);
                Invoke("FireMissile",6f);
                Invoke("InitScoutSpawner",4f);
                Invoke("InitBruteSpawner",6f);
                Invoke("InitEliteSpawner",8f);
				break;
			case 10:
			    foreach(var spawner in GameObject.FindGameObjectsWithTag("spawner")){
			    	if(spawner.GetComponent<asteroidSpawner>() == null){
			    		Destroy(spawner);
			    	}
				}
                // Starts no fire chain of its own. Shots come only from chains already
                // rescheduling, which now use rate 1.25 against the player.
                fireTarget=player;
                flightTarget=PlayerCenter;
                spawnTarget="Player";
                fireRate=1.25f;
                fireWeapons=true;
                min=6;
                max=10;
                Invoke("InitScoutSpawner",4);
                Invoke("InitBruteSpawner",5.5f);
                Invoke("InitEliteSpawner",7);
				break;
			case 11:
			    foreach(var spawner in GameObject.FindGameObjectsWithTag("spawner")){
			    	if(spawner.GetComponent<asteroidSpawner>() == null){
			    		Destroy(spawner);
			    	}
				}
                // 42 makes the death ray repeat with no end, every 3.5 to 4 seconds. Fire chains
                // keep running because fireWeapons is left unchanged.
                deathrayReps = 42;
                deathrayRepDelay = 3.5f;
                deathrayDelayRandomFactor = .5f;
                FireOmega(5f);
				break;
			case 12:
                fireWeapons = false;
                // The stage-11 ray chain keeps going, so this starts a second chain. Both chains
                // read these delay fields each time they fire again.
                deathrayReps = 42;
                deathrayRepDelay = 3f;
                deathrayDelayRandomFactor = 1f;
                FireOmega(3f);
				break;
			default:
				break;
				
		}
	}

	/// <summary>
	/// Reschedules itself while fireWeapons is true. The interval is fireRate plus fireMod, read on
	/// each call; for example, 3.5 plus 0.75 gives 4.25 seconds.
	/// </summary>
	void FireMissile(){
		if(fireWeapons){
			if((fireTarget.transform.position-transform.position).magnitude < range){
			    		Vector3 missileSpawn=GameObject.FindGameObjectWithTag("MissileSpawn").transform.position;
						GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(missileSpawn, missileSounds[Random.Range(0, missileSounds.Length)], 1f);
			    		GameObject new_missile=(GameObject)Instantiate(missile,missileSpawn,Quaternion.identity);
			    		// The collider starts disabled, and MothershipMissileBehavior enables it
			    		// again one second later.
			    		new_missile.collider.enabled = false;
			    		new_missile.rigidbody.velocity = 30 * (fireTarget.transform.position - new_missile.transform.position).normalized;
			    		new_missile.GetComponent<MothershipMissileBehavior>().target = fireTarget;
			}
			Invoke("FireMissile",fireRate+fireMod);
		}

	}

	/// <summary>
	/// Follows the same chain pattern as FireMissile. Bombs fly straight at 17.5 units per second
	/// with a random tumble, and no target is given to them.
	/// </summary>
	void FireBomb(){
		if(fireWeapons){
			if((fireTarget.transform.position-transform.position).magnitude < range){
				Vector3 bombSpawn=GameObject.FindGameObjectWithTag("BombSpawn").transform.position;
				GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(bombSpawn, bombSounds[Random.Range(0, bombSounds.Length)], 1f);
		    	GameObject new_bomb=(GameObject)Instantiate(bomb,bombSpawn,Quaternion.identity);
		    	new_bomb.collider.enabled = false;
		    	new_bomb.transform.LookAt(fireTarget.transform);
		    	new_bomb.transform.Rotate(new Vector3(90,0,0));
		    	new_bomb.rigidbody.velocity = 17.5f * (fireTarget.transform.position - new_bomb.transform.position).normalized;
	    		new_bomb.rigidbody.angularVelocity = Random.onUnitSphere * 5f;

			}
			Invoke("FireBomb",fireRate+fireMod);
		}

	}

	/// <summary>
	/// Plays the charge-up. Particles live for twice the delay and move at −5/delay, so a
	/// 2.5-second charge gives lifetime 5 and speed −2. The ray fires when the delay ends.
	/// </summary>
	void FireOmega(float delay){
        ParticleSystem charge = deathrayCharge.GetComponent<ParticleSystem>();
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(charge.transform.position, deathrayChargeSound, 1f);

        charge.startLifetime=delay*2;
        charge.startSpeed=-5/delay;
        charge.Emit(200);
        Invoke("shootDeathray",delay);
	}

	/// <summary>
	/// The ray is always aimed at the player at speed 20, whatever fireTarget is. If reps remain,
	/// FireOmega is called again with a randomised delay; otherwise the stage 3 and stage 8
	/// sequences advance.
	/// </summary>
	void shootDeathray(){
		GameObject deathray = (GameObject)Instantiate(deathrayProjectile, deathrayCharge.transform.position, Quaternion.identity);
		deathray.rigidbody.velocity = (player.transform.position - deathray.transform.position).normalized * 20;
		GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(deathray.transform.position, deathrayFireSounds[Random.Range(0, deathrayFireSounds.Length)], 1f);
		if(deathrayReps > 0){
			if(deathrayReps < 42){
				deathrayReps--;
			}
			FireOmega(deathrayRepDelay + deathrayDelayRandomFactor*Random.value);

		} else {
			if(stage==3){
				stage=4;
				EnterStage();
			}
			if(stage==8){
				stage=9;
				EnterStage();
			}
		}

	}



    /// <summary>
    /// The spawner is placed at, and parented to, the object tagged SpawnTarget. Interval example:
    /// min 7, max 11 and spawnMod 1 give 8 to 12 seconds. The two methods below do the same for the
    /// other spawner types.
    /// </summary>
    void InitScoutSpawner()
    {
        if(ScoutSpawner!=null)
        {
        	Vector3 targetPosition = GameObject.FindGameObjectWithTag("SpawnTarget").transform.position;
            GameObject newspawn=(GameObject)Instantiate(ScoutSpawner, targetPosition, Quaternion.identity);
            newspawn.transform.parent= GameObject.FindGameObjectWithTag("SpawnTarget").transform;

            ScoutSpawner asp= newspawn.GetComponent<ScoutSpawner>();
            asp.minTime=min+spawnMod;
            asp.maxTime=max+spawnMod;
            asp.startTime=0;
            asp.endTime=999;
            asp.target=spawnTarget;
        }
        else
        {
            print("No Spawner Defined");
        }
    }
    void InitBruteSpawner()
    {
        if(BruteSpawner!=null)
        {
        	Vector3 targetPosition = GameObject.FindGameObjectWithTag("SpawnTarget").transform.position;
            GameObject newspawn=(GameObject)Instantiate(BruteSpawner, targetPosition, Quaternion.identity);
            newspawn.transform.parent= GameObject.FindGameObjectWithTag("SpawnTarget").transform;

            BruteSpawner asp= newspawn.GetComponent<BruteSpawner>();
            asp.minTime=min+spawnMod;
            asp.maxTime=max+spawnMod;
            asp.startTime=0;
            asp.endTime=999;
            asp.target=spawnTarget;
        }
        else
        {
            print("No Spawner Defined");
        }
    }
    void InitEliteSpawner()
    {
        if(EliteSpawner!=null)
        {
        	Vector3 targetPosition = GameObject.FindGameObjectWithTag("SpawnTarget").transform.position;
            GameObject newspawn=(GameObject)Instantiate(EliteSpawner, targetPosition, Quaternion.identity);
            newspawn.transform.parent= GameObject.FindGameObjectWithTag("SpawnTarget").transform;

            EliteSpawner asp= newspawn.GetComponent<EliteSpawner>();
            asp.minTime=min+spawnMod;
            asp.maxTime=max+spawnMod;
            asp.startTime=0;
            asp.endTime=999;
            asp.target=spawnTarget;
        }
        else
        {
            print("No Spawner Defined");
        }
    }

    /// <summary>
    /// Ramming damage is 0.2 times the relative speed; for example, 50 gives 10. Hitting the player
    /// or Earth also sets the ship's own health to zero, so the next FixedUpdate runs the death
    /// branch, which marks the level passed.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        Vector3 xzvel = collision.relativeVelocity;
        float dmg= xzvel.magnitude*0.2f;
        GameObject other = collision.gameObject;
        bool target = other.tag == "Projectile";
        if (!target)
        {
            DamageController TC = other.GetComponent<DamageController>();
            if (TC != null)
            {
                TC.health-= dmg;
            }
            else
            {
                playerController PC = other.GetComponent<playerController>();
                if (PC != null)
                {
                    PC.health-= dmg*PC.damageResistance;
                    self.health = 0;
                }
                else
                {
                    EarthBehavior EC = other.GetComponent<EarthBehavior>();
                    if (EC != null)
                    {
                        EC.health-= dmg*EC.damageResistance;
                        self.health = 0;
                    }
                }
            }
        }
    }
}
