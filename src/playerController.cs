using System;
using System.IO;
using UnityEngine;

public class playerController : MonoBehaviour
{
    // player stuff
    public bool failRestart = true;     // stuff to see when the player fails the game and what ot do
    public float health = 80;           // player health
    public float maxHealth = 80;        // player max hp
    public float hullResistance;        // player damage resistance level
    public float hullHealthRegen;       // player health regen level
    public float hullMoneyRate;         // player money made per asteroid killed (calculated later)
    public float money = 100;           // player amount of money
    public float startingMoney = 100;   // player money at the start of the level
    private myStylus stylus;            // the stylus object
    public float levelStart;            // the level start time
    public float levelEnd;              // the level end time (how long the level will last)
    public bool levelPassed;            // did the player pass this level
    public bool levelOver;              // is the level is over
    private bool allDead;               // are all the enemies dead (asteroids don't count)
    private float curTime;              // current time for levelling
    private TextMesh output;            // output text object for telling the player stuff
    private EarthBehavior earth;        // object for the earth behavior
    private LevelLoader lev;            // level loader object for level parsing
    private StreamWriter dataFile;      // file for writing to if the player fails
    private bool wrote;                 // has the data been written out to file
    private StreamWriter saveFile;      // the save file
    private float playerFails;          // number of times the player has died
    private float earthFails;           // number of times the player has failed by losing earth
    //difficulty adjustment levels
    private float playerMoneyRate;      // the player's money rate level
    private float earthMoneyRate;       // the player's earth money rate level
    private float playerMoneyKeep;      // the player's money keep level
    private float earthMoneyKeep;       // the player's earth keep level
    private float earthResistance;      // the player's earth resistance level
    private float earthRegen;           // the player's earth regen level
    public float playerSpawnMod;        // the player's spawn modifier level
    public float earthSpawnMod;         // the player's earth spawn modifier level
    public float hullMaxHealth;         // player's max health level (currently not used)

    //player/earth level stats
    public float asteroidsKilled;       // how many asteroids the player killed this level
    public float scoutsKilled;          // how many scouts the player killed this level
    public float brutesKilled;          // how many brutes the player killed this level
    public float elitesKilled;          // how many elites the player killed this level
    public GameObject levelSummary;     // level summary object for the end of a level
    // total stats across all levels
    private float totAsteroidsKilled;   // total asteroids killed
    private float totScoutsKilled;      // total scouts killed
    private float totBrutesKilled;      // total brutes killed
    private float totElitesKilled;      // total elites killed
    private float totPHealthLost;       // total player damage
    private float totEHealthLost;       // total earth damage
    private float totShotsFired;        // total shots fired
    private float totMoneyMade;         // total money made
    public GameObject gameSummary;      // game summary at the end of the game
    // shooting variables
    public float healthRegen;           // player's health regen level
    public float damageResistance;      // player's damage resistance level
    // misc. hardware levels
    public float laserSpeedLevel;       // laser speed level
    public float laserDamageLevel;      // laser damage level
    public float laserCooldownLevel;    // laser cooldown level
    public float laserShotLevel;        // # of lasers fire at once

    public float missileDamageLevel;    // missile damage level
    public float missileHomingLevel;    // missile homing level
    public float missileCooldownLevel;  // missile cooldown
    public float missileAreaLevel;      // missile explosion radius level

    public float blackHoleRadiusLevel;  // black hole radius level
    public float blackHoleMoneyLevel;   // black hole money level
    public float blackHoleCooldownLevel;// black hole cooldown level
    public float blackHoleSpeedLevel;       // black hole sucking speed

    public float ballHomingLevel;       // bouncing bomb homing level
    public float ballCooldownLevel;     // bouncing bomb cooldown
    public float ballBounceLevel;       // bouncing bomb # of bounces
    public float ballExplosionLevel;    // bouncing bomb explosion size

    // left shot and right shot stuff
    public enum shotTypes
    {
        laser,
        missile,    //type of shots for left or right
        ball,
        blackHole
    };

    public enum sides               // side enum
    {
        left,
        right
    };
    public shotTypes leftShotType;  // left mouse button
    public shotTypes rightShotType = shotTypes.missile; // right mouse button

    // shot objects
    public GameObject laserProjectile;          // for laser movement
    public GameObject missileProjectile;        // for homing missiles
    public GameObject blackHoleProjectile;      // for black holes
    public GameObject bouncyBombProjectile;     // for bouncy ball bombs

    // menus
    public GameObject pauseMenu;                // pause menu prefab
    public GameObject mainMenu;                 // main menu prefab
    public GameObject upgradeMenu;              // upgrade screen prefab

    // shot sounds
    public AudioClip[] laserSounds;             // laser sounds
    public AudioClip[] missileSounds;           // missile sounds
    public AudioClip[] ballSounds;              // bouncy ball bomb sounds
    public AudioClip[] blackholeSounds;         // black hole sounds
    public AudioClip[] hitSounds;               // sounds for the hull being hit

    // cooldown "timers"
    public float leftCooldownFactor = 1;        // hwo close to the cooldown is
    public float rightCooldownFactor = 1;       // hwo close to the cooldown is
    private bool leftFireable = true;           // can the player fire the left button
    private bool rightFireable = true;          // can the player fire the right button
    private float leftCooldownValue = 1;        // cooldown for the left button
    private float rightCooldownValue = 1;       // cooldown for the right button

    //  shot firing variables
    Vector3 spawnLocation;                      // locatin where the shot needs to be spawned
    Vector3 direction;                          // direction the shot needs to move
    float cooldown;                             // actual cooldown for the shot that wanted to fire
    float speed;                                // speed of the shot
    GameObject[] lasers;                        // array of lasers for multi shot level

    // Use this for initialization
    void Start()
    {
        // get the stylus
        stylus = (myStylus)FindObjectOfType(typeof(myStylus));
        // get the output 
        output = GameObject.FindGameObjectWithTag("Output").GetComponent<TextMesh>();
        // get the earth behavior
        earth = GameObject.FindGameObjectWithTag("earf").GetComponent<EarthBehavior>();
        // get the level loader
        lev = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
        init();
        BeginDataWrite();
    }

    // initialization function for start of games and levels
    public void init()
    {
        //reset variables
        levelPassed = false;
        levelOver = false;
        wrote = false;
        asteroidsKilled = 0;
        scoutsKilled = 0;
        brutesKilled = 0;
        elitesKilled = 0;
        levelStart = Time.time;
        // clear text
        EmptyText();
        // set health
        health = maxHealth;
        hullMoneyRate = playerMoneyRate + earthMoneyRate;
        // set all the mods
        healthRegen = 0.005f * hullHealthRegen;
        damageResistance = 1 - 0.125f * hullResistance;
        startingMoney = money;
        earth.health = earth.maxHealth;
        earth.damageResistance = 1 - 0.125f * earthResistance;
        earth.healthRegen = 0.01f * earthRegen;
        lev.spawnMod = earthSpawnMod + playerSpawnMod;
    }

    void FixedUpdate()
    {
        // regen
        if (health < maxHealth)
        {
            health += healthRegen;
        }
        if (health > maxHealth)
        {
            health = maxHealth;
        }
        if (leftCooldownFactor < 1)
        {
            leftCooldownFactor += Time.fixedDeltaTime / (leftCooldownValue);
        }
        if (rightCooldownFactor < 1)
        {
            rightCooldownFactor += Time.fixedDeltaTime / (rightCooldownValue);
        }
    }

    // update is called once per frame
    void Update()
    {
        // if we are in the level 
        if (!levelOver)
        {
            //if we are not paused
            if (Time.timeScale != 0)
            {
                // check if its ended
                if (health <= 0)
                {
                    levelOver = true;
                }
                else
                {
                    // get the current time
                    curTime = Time.time;
                    // check for alive enemies
                    CheckForLife();
                    // end of level stuff
                    // once the level time is up and all the enemies are dead, we pass
                    if (curTime - levelStart >= levelEnd && allDead)
                    {
                        levelOver = true;
                        levelPassed = true;
                    }
                    else // otherwise we can fire our guns!
                    {
                        // can fire the weapon (stylus button 1 is right, button 2 is left)
                        for (int i = 1; i < 3; i++)
                        {
                            string handSide = string.Empty;
                            shotTypes shotType = (shotTypes)(-1);
                            if (stylus.buttons[i])
                            {
                                if (i == 1)
                                {
                                    if (rightFireable)
                                    {
                                        // take the shot type based on the button pressed
                                        shotType = rightShotType;
                                        handSide = "right";
                                    }
                                }
                                else if (i == 2 && leftFireable)
                                {
                                    // take the shot type based on the button pressed
                                    shotType = leftShotType;
                                    handSide = "left";
                                }
                            }

                            switch (shotType)
                            {
                                case shotTypes.laser:
                                    shootLaser(handSide);
                                    break;
                                case shotTypes.missile:
                                    shootMissile(handSide);
                                    break;
                                case shotTypes.blackHole:
                                    shootBlackHole(handSide);
                                    break;
                                case shotTypes.ball:
                                    shootBouncingBomb(handSide);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
        else // might make an end game scenario
        {
            if (levelPassed)
            {
                output.text = "Level Passed!";
                if (!wrote)
                {
                    WriteData(true);
                    RaiseDifficulty();
                }
                // wait 4 seconds before ending
                if (!IsInvoking())
                {
                    Invoke("EndLevel", 4);
                }
            }
            else
            {
                if (!wrote)
                {
                    WriteData(false);
                    LowerDifficulty();
                }
                if (!IsInvoking())
                {
                    Invoke("RestartLevel", 5);
                }
            }
        }

        /* MENU STUFF */
        // pause menu
        if ((Time.timeScale != 0) && Input.GetKeyDown(KeyCode.P))
        {
            Time.timeScale = 0;
            Instantiate(pauseMenu, this.transform.position + new Vector3(0, 0, 0.25f), Quaternion.identity * Quaternion.Euler(90, 180, 0));
        }

        // turn off sound when we pause
        if (Time.timeScale == 0)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }

    // helper function to see if all the enemies are gone; asteroids still flying don't hold up the level
    void CheckForLife()
    {
        bool aliveAsts = false;
        GameObject[] astArray = GameObject.FindGameObjectsWithTag("destroyable");
        // look for anything that can be shot and is not an asteroid
        foreach (GameObject g in astArray)
        {
            if (g.GetComponent<AsteroidBehavior>() == null)
            {
                aliveAsts = true;
                allDead = false;
                break;
            }
        }
        // if we havent found an enemy, they all died!
        if (!aliveAsts)
        {
            allDead = true;
        }
    }

    // shooting functions
    void shootLaser(string button)
    {
        // play the siuds
        GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(stylus.stylusPosition, laserSounds[UnityEngine.Random.Range(0, laserSounds.Length)], 1f);
        // keep track of shots fired
        totShotsFired++;
        // get the stylus position and direction
        spawnLocation = stylus.stylusPosition;
        direction = stylus.stylusForward;
        // laser properties
        speed = 3f + (1 * laserSpeedLevel);
        cooldown = 0.5f - (laserCooldownLevel * 0.05f);
        // initialize the laser
        initLaser(direction);
        // allow for multi laser
        for (int i = 0; i < (int)laserShotLevel; i++)
        {
            // randomize the new direction
            Vector3 newDir = direction + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f));
            // initialize the new laser
            initLaser(newDir);
        }

        // course of action for when the shot gets fired
        switch (button)
        {
            case ("left"):
                leftFireable = false;
                leftCooldownFactor = 0f;
                leftCooldownValue = cooldown;
                Invoke("makeLeftFireable", cooldown);
                break;
            case ("right"):
                rightFireable = false;
                rightCooldownFactor = 0f;
                rightCooldownValue = cooldown;
                Invoke("makeRightFireable", cooldown);
                break;
            default:
                break;
        }
    }

    // shooting helper function (to not have multi shit in funciton above
    void initLaser(Vector3 direction)
    {
        GameObject temp = (GameObject)Instantiate(laserProjectile, spawnLocation, Quaternion.identity);
        LaserBehavior tempLaser = temp.GetComponent<LaserBehavior>();
        tempLaser.speed = speed;
        tempLaser.dir = direction;
        tempLaser.damageLevel = laserDamageLevel;

        // point it in the right direction
        Vector3 newPos = direction + spawnLocation;
        temp.transform.LookAt(newPos);
        temp.transform.Rotate(new Vector3(90, 0, 0));
    }

    // shooting missile
    void shootMissile(string button)
    {
        // play valid sounds
        GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(stylus.stylusPosition, missileSounds[UnityEngine.Random.Range(0, missileSounds.Length)], 1f);
        // keep track of shots fired
        totShotsFired++;
        // shot properties
        cooldown = 1.5f - (0.125f * missileCooldownLevel);

        // set cooldown based on which button
        switch (button)
        {
            case ("left"):
                leftFireable = false;
                leftCooldownFactor = 0f;
                leftCooldownValue = cooldown;
                Invoke("makeLeftFireable", cooldown);
                break;
            case ("right"):
                rightFireable = false;
                rightCooldownFactor = 0f;
                rightCooldownValue = cooldown;
                Invoke("makeRightFireable", cooldown);
                break;
            default:
                break;
        }

        // shooting properties
        RaycastHit hit;
        GameObject target = null;

        // wheredot he missile aim
        if (Physics.SphereCast(stylus.stylusPosition, 0.125f, stylus.stylusForward, out hit))
        {
            if (hit.collider.tag == "destroyable")
            {
                // its a hit!
                target = hit.collider.gameObject;
            }
        }
        // spawn the missile and shot it in the direction
        GameObject projectile = (GameObject)Instantiate(missileProjectile, stylus.stylusPosition, Quaternion.identity);
        projectile.rigidbody.velocity = stylus.stylusForward * 50;
        projectile.transform.LookAt(projectile.transform.position + stylus.stylusForward);
        projectile.transform.Rotate(-90, 0, 0);
        homingMissileBehavior homingScript = projectile.GetComponent<homingMissileBehavior>();

        // missile follow properties
        homingScript.aoeLevel = missileAreaLevel;
        homingScript.damageLevel = missileDamageLevel;
        homingScript.homingLevel = missileHomingLevel;
        homingScript.target = target;
    }

    // shooting black hole
    void shootBlackHole(string button)
    {
        // play valid sounds
        GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(stylus.stylusPosition, blackholeSounds[UnityEngine.Random.Range(0, blackholeSounds.Length)], 1f);
        // keep track of shots fired
        totShotsFired++;
        // shot properties
        cooldown = 9f - 0.75f * blackHoleCooldownLevel;

        // set cooldown based on which button
        switch (button)
        {
            case ("left"):
                leftFireable = false;
                leftCooldownFactor = 0f;
                leftCooldownValue = cooldown;
                Invoke("makeLeftFireable", cooldown);
                break;
            case ("right"):
                rightFireable = false;
                rightCooldownFactor = 0f;
                rightCooldownValue = cooldown;
                Invoke("makeRightFireable", cooldown);
                break;
            default:
                break;
        }

        // find the stylus direction and spawn 
        Vector3 dir = stylus.stylusForward;
        Vector3 spawnLoc = stylus.stylusPosition;
        // spawn the black hole
        GameObject blackHole = (GameObject)Instantiate(blackHoleProjectile, spawnLoc, Quaternion.identity);
        blackHoleBehavior blackHoleScript = blackHole.GetComponent<blackHoleBehavior>();
        blackHoleScript.speed = 0.5f + 0.25f * blackHoleSpeedLevel;
        blackHoleScript.dir = dir;
        blackHoleScript.radiusLevel = blackHoleRadiusLevel;
        blackHoleScript.moneyLevel = blackHoleMoneyLevel;
        blackHoleScript.speedLevel = blackHoleSpeedLevel;
    }

    // shooting bouncy ball bomb
    void shootBouncingBomb(string button)
    {
        // play the sounds
        GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(stylus.stylusPosition, ballSounds[UnityEngine.Random.Range(0, ballSounds.Length)], 1f);
        // keep track of shots fired
        totShotsFired++;
        // get spawn and direction
        spawnLocation = stylus.stylusPosition;
        direction = stylus.stylusForward;
        // properties
        cooldown = 2.75f - ballCooldownLevel * 0.125f;
        initBall();

        // set cooldown based on which button
        switch (button)
        {
            case ("left"):
                leftFireable = false;
                leftCooldownFactor = 0f;
                leftCooldownValue = cooldown;
                Invoke("makeLeftFireable", cooldown);
                break;
            case ("right"):
                rightFireable = false;
                rightCooldownFactor = 0f;
                rightCooldownValue = cooldown;
                Invoke("makeRightFireable", cooldown);
                break;
            default:
                break;
        }
    }

    // bomb init helper
    void initBall()
    {
        // ball facts
        GameObject ball = (GameObject)Instantiate(bouncyBombProjectile, spawnLocation, Quaternion.identity);
        BouncingBombBehavior ballScript = ball.GetComponent<BouncingBombBehavior>();
        ballScript.homing = ballHomingLevel * 20 + 20;
        ballScript.bounce = 3 + (int)ballBounceLevel;
        ballScript.explosion = ballExplosionLevel * 1.5f + 1.5f;
        // shoot the ball
        ball.rigidbody.velocity = direction * 50;
    }


    // cooldown functions
    void makeLeftFireable()
    {
        leftFireable = true;
    }
    void makeRightFireable()
    {
        rightFireable = true;
    }

    // clear the output text
    void EmptyText()
    {
        output.text = string.Empty;
    }

    /* LEVEL ENDING FUNCTIONS - list below shuold mirror each other*/

    // restart level
    public void RestartLevel()
    {
        lev.loadLevel(lev.levelFile);

        float returnPercent = 0;
        if (failRestart)
        {
            returnPercent = 0.10f * (money - startingMoney) * (playerMoneyKeep + earthMoneyKeep);
        }
        money = startingMoney + returnPercent;
        failRestart = true;
        init();
        //unpause time
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }

    // end the level
    public void EndLevel()
    {
        // clear out the error text
        EmptyText();

        // update total stats
        totAsteroidsKilled += asteroidsKilled;
        totScoutsKilled += scoutsKilled;
        totBrutesKilled += brutesKilled;
        totElitesKilled += elitesKilled;
        totPHealthLost += maxHealth - health;
        totEHealthLost += earth.maxHealth - earth.health;
        totMoneyMade += money - startingMoney;


        // summary board
        GameObject summary = (GameObject)Instantiate(levelSummary, this.transform.position + new Vector3(0, 0, 0.25f), Quaternion.identity * Quaternion.Euler(90, 180, 0));
        TextMesh summaryText = summary.GetComponentInChildren<TextMesh>();
        string endText = "Asteroids Killed: " + asteroidsKilled + "\n";
        if (scoutsKilled != 0)
            endText += "Scouts Killed: " + scoutsKilled + "\n";
        if (brutesKilled != 0)
            endText += "Brutes Killed: " + brutesKilled + "\n";
        if (elitesKilled != 0)
            endText += "Elites Killed: " + elitesKilled + "\n";
        endText += "\n" + "Earth Health Remaining: " + earth.health + "\n";
        endText += "Player Health Remaining: " + health + "\n\n";
        endText += "Money Made: " + (money - startingMoney) + "\n\n";
        summaryText.text = endText;
        // freeze level
        Time.timeScale = 0;
        // reset stuff
        init();
    }

    // end the game soememnt
    public void EndGame()
    {
        // clear error text
        EmptyText();

        // summary board
        GameObject summary = (GameObject)Instantiate(gameSummary, this.transform.position + new Vector3(0, 0, 0.25f), Quaternion.identity * Quaternion.Euler(90, 180, 0));
        TextMesh summaryText = summary.GetComponentInChildren<TextMesh>();
        string endText = "Total Asteroids Killed: " + totAsteroidsKilled + "\n";
        endText += "Total Scouts Killed: " + totScoutsKilled + "\n";
        endText += "Total Brutes Killed: " + totBrutesKilled + "\n";
        endText += "Total Elites Killed: " + totElitesKilled + "\n\n";

        endText += "Total Damage to Earth: " + totEHealthLost + "\n";
        endText += "Total Damage to Player: " + totPHealthLost + "\n\n";

        endText += "Total Shots Fired: " + totShotsFired + "\n\n";

        endText += "Total Money Made: " + totMoneyMade + "\n\n";
        summaryText.text = endText;
        // freeze level
        Time.timeScale = 0;
        // reset stuff
        init();
    }

    /* DIFFICULTY AND DATA FUNCTIONS */

    // begin the data tracking file
    private void BeginDataWrite()
    {
        // create a unqiue file name for each run
        string temp = System.DateTime.Now.ToFileTimeUtc().ToString();

        string fileName = "run" + temp + ".txt";
        dataFile = File.CreateText(Application.dataPath + "/data/" + fileName);
        dataFile.AutoFlush = true;
        dataFile.WriteLine(System.DateTime.UtcNow.ToString());

    }

    // write the data
    private void WriteData(bool didPass)
    {
        // level info
        string levelName = lev.levelFile;
        string leftWeap = leftShotType.ToString();
        string rightWeap = rightShotType.ToString();

        // status
        string didWin = didPass.ToString();
        string playerHealth = health.ToString();
        string earthHealth = GameObject.FindGameObjectWithTag("earf").GetComponent<EarthBehavior>().health.ToString();
        string timeElapsed = (curTime - levelStart).ToString();
        string astsLeft = GameObject.FindGameObjectsWithTag("destroyable").Length.ToString();
        string astsKilled = asteroidsKilled.ToString();
        string made = (money - startingMoney).ToString();

        // for upgrades
        // laser
        string laserCool = laserCooldownLevel.ToString();
        string laserDam = laserDamageLevel.ToString();
        string laserSpeed = laserSpeedLevel.ToString();
        string laserShot = laserShotLevel.ToString();
        // missile
        string missileCool = missileCooldownLevel.ToString();
        string missileDam = missileDamageLevel.ToString();
        string missileArea = missileAreaLevel.ToString();
        string missileHome = missileHomingLevel.ToString();
        // ball 
        string ballCool = ballCooldownLevel.ToString();
        string ballBounce = ballBounceLevel.ToString();
        string ballHoming = ballHomingLevel.ToString();
        string ballExplosion = ballExplosionLevel.ToString();
        // black hole
        string blackHoleCool = blackHoleCooldownLevel.ToString();
        string blackHoleSpeed = blackHoleSpeedLevel.ToString();
        string blackHoleRadius = blackHoleRadiusLevel.ToString();
        string blackHoleMoney = blackHoleMoneyLevel.ToString();

        //finally player difficulty
        string playFail = playerFails.ToString();
        string playHProf = hullHealthRegen.ToString();
        string playDProf = hullResistance.ToString();
        string playMoneyProf = playerMoneyRate.ToString();
        string playMoneyKProf = playerMoneyKeep.ToString();
        string playSProf = playerSpawnMod.ToString();

        // and then earth difficulty
        string earthFail = earthFails.ToString();
        string earthHProf = earthRegen.ToString();
        string earthDProf = earthResistance.ToString();
        string earthMoneyProf = earthMoneyRate.ToString();
        string earthMoneyKProf = earthMoneyKeep.ToString();
        string earthSProf = earthSpawnMod.ToString();

        string nl = dataFile.NewLine;
        string write = nl + levelName + nl;
        write += "Left Weapon: " + leftWeap + nl;
        write += "Right Weapon: " + rightWeap + nl;
        write += "Passed? " + didWin + nl;
        write += "Player Health: " + playerHealth + nl;
        write += "Earth Health: " + earthHealth + nl;
        write += "Time Elapsed: " + timeElapsed + nl;
        write += "Asteroids Left: " + astsLeft + nl;
        write += "Asteroids Killed: " + astsKilled + nl;
        write += "Money Made: " + made + nl + nl;

        write += "Upgrades:" + nl;
        if (laserCooldownLevel != 0)
            write += "Laser Cooldown Level: " + laserCool + nl;
        if (laserDamageLevel != 0)
            write += "Laser Damage Level: " + laserDam + nl;
        if (laserShotLevel != 0)
            write += "Laser Shot Level: " + laserShot + nl;
        if (laserSpeedLevel != 0)
            write += "Laser Speed Level: " + laserSpeed + nl;

        if (missileCooldownLevel != 0)
            write += "Missile Cooldown Level: " + missileCool + nl;
        if (missileDamageLevel != 0)
            write += "Missile Damage Level: " + missileDam + nl;
        if (missileHomingLevel != 0)
            write += "Missile Homing Level: " + missileHome + nl;
        if (missileAreaLevel != 0)
            write += "Missile Area Level: " + missileArea + nl;

        if (ballCooldownLevel != 0)
            write += "Sphere Cooldown Level: " + ballCool + nl;
        if (ballBounceLevel != 0)
            write += "Sphere Bounce Level: " + ballBounce + nl;
        if (ballHomingLevel != 0)
            write += "Sphere Homing Radius Level: " + ballHoming + nl;
        if (ballExplosionLevel != 0)
            write += "Sphere Area Level: " + ballExplosion + nl;

        if (blackHoleCooldownLevel != 0)
            write += "Black Hole Cooldown Level: " + blackHoleCool + nl;
        if (blackHoleSpeedLevel != 0)
            write += "Black Hole Speed Level: " + blackHoleSpeed + nl;
        if (blackHoleRadiusLevel != 0)
            write += "Black Hole Radius Level: " + blackHoleRadius + nl;
        if (blackHoleMoneyLevel != 0)
            write += "Black Hole Money Level: " + blackHoleMoney + nl;

        write += nl + "Difficulty Adjustments: " + nl;
        // will always be posted
        write += "Player Level: " + playFail + nl;
        if (hullHealthRegen != 0)
            write += "Player Health Regen Level: " + playHProf + nl;
        if (hullResistance != 0)
            write += "Player Resistance Level: " + playDProf + nl;
        if (playerMoneyRate != 0)
            write += "Player Money Multiplier Level: " + playMoneyProf + nl;
        if (playerMoneyKeep != 0)
            write += "Player Money Keep Level: " + playMoneyKProf + nl;
        if (playerSpawnMod != 0)
            write += "Player Spawn Modifier: " + playSProf + nl;

        // earth
        write += "Earth Level: " + earthFail + nl;
        if (earthRegen != 0)
            write += "Earth Health Regen Level: " + earthHProf + nl;
        if (earthResistance != 0)
            write += "Earth Resistance Level: " + earthDProf + nl;
        if (earthMoneyRate != 0)
            write += "Earth Money Multiplier Level: " + earthMoneyProf + nl;
        if (earthMoneyKeep != 0)
            write += "Earth Money Keep Level: " + earthMoneyKProf + nl;
        if (earthSpawnMod != 0)
            write += "Earth Spawn Modifier: " + earthSProf + nl;

        dataFile.WriteLine(write);
        wrote = true;
    }

    // change difficulty (I know I know should have done this better)
    private void LowerDifficulty()
    {
        if (health <= 0)
        {
            output.text = "Level Failed...\nYour Hull Was Destroyed!";
            playerFails++;
            SetPlayerDifficulty();
        }
        else
        {
            output.text = "Level Failed...\nEarth's Force Field was Destroyed!";
            earthFails++;
            SetEarthDifficulty();
        }
    }

    // set the player's difficulty levels from the fail count
    private void SetPlayerDifficulty()
    {
        switch ((int)playerFails)
        {
            case -8:
                SetPlayerLevels(0, -8, 0, -1, -1.5f);
                break;
            case -7:
                SetPlayerLevels(0, -7, 0, -1, -1);
                break;
            case -6:
                SetPlayerLevels(0, -6, 0, -1, -1);
                break;
            case -5:
                SetPlayerLevels(0, -5, 0, -0.5f, -1);
                break;
            case -4:
                SetPlayerLevels(0, -4, 0, -0.5f, -0.5f);
                break;
            case -3:
                SetPlayerLevels(0, -3, 0, -0.5f, -0.5f);
                break;
            case -2:
                SetPlayerLevels(0, -2, 0, 0, -0.5f);
                break;
            case -1:
                SetPlayerLevels(0, -1, 0, 0, 0);
                break;
            case 0:
                SetPlayerLevels(0, 0, 0, 0, 0); // default
                break;
            case 1:
                SetPlayerLevels(0, 1, 0, 0, 0);
                break;
            case 2:
                SetPlayerLevels(0, 2, 0, 1, 0.5f);
                break;
            case 3:
                SetPlayerLevels(1, 2, 1, 1, 0.5f);
                break;
            case 4:
                SetPlayerLevels(1, 3, 1, 2, 0.5f);
                break;
            case 5:
                SetPlayerLevels(2, 3, 1, 2, 1);
                break;
            case 6:
                SetPlayerLevels(3, 3, 2, 2, 1);
                break;
            case 7:
                SetPlayerLevels(3, 4, 2, 2, 1);
                break;
            case 8:
                SetPlayerLevels(4, 4, 2, 2, 1);
                break;
        }
    }

    // helper to above
    void SetPlayerLevels(float regen, float resist, float keep, float rate, float spawn)
    {
        hullHealthRegen = regen;
        hullResistance = resist;
        playerMoneyKeep = keep;
        playerMoneyRate = rate;
        playerSpawnMod = spawn;
    }
    
    // just earth this time ^
    private void SetEarthDifficulty()
    {
        switch ((int)earthFails)
        {
            case -8:
                SetEarthLevels(0, -8, 0, -1, -1.5f);
                break;
            case -7:
                SetEarthLevels(0, -7, 0, -1, -1);
                break;
            case -6:
                SetEarthLevels(0, -6, 0, -1, -1);
                break;
            case -5:
                SetEarthLevels(0, -5, 0, -0.5f, -1);
                break;
            case -4:
                SetEarthLevels(0, -4, 0, -0.5f, -0.5f);
                break;
            case -3:
                SetEarthLevels(0, -3, 0, -0.5f, -0.5f);
                break;
            case -2:
                SetEarthLevels(0, -2, 0, 0, -0.5f);
                break;
            case -1:
                SetEarthLevels(0, -1, 0, 0, 0);
                break;
            case 0:
                SetEarthLevels(0, 0, 0, 0, 0);// default
                break;
            case 1:
                SetEarthLevels(0, 1, 0, 0, 0);
                break;
            case 2:
                SetEarthLevels(0, 2, 0, 1, 0.5f);
                break;
            case 3:
                SetEarthLevels(1, 2, 1, 1, 0.5f);
                break;
            case 4:
                SetEarthLevels(1, 3, 1, 2, 0.5f);
                break;
            case 5:
                SetEarthLevels(2, 3, 1, 2, 1);
                break;
            case 6:
                SetEarthLevels(3, 3, 2, 2, 1);
                break;
            case 7:
                SetEarthLevels(3, 4, 2, 2, 1);
                break;
            case 8:
                SetEarthLevels(4, 4, 2, 2, 1);
                break;
        }
    }

    // helper
    void SetEarthLevels(float regen, float resist, float keep, float rate, float spawn)
    {
        earthRegen = regen;
        earthResistance = resist;
        earthMoneyKeep = keep;
        earthMoneyRate = rate;
        earthSpawnMod = spawn;
    }

    // raise difficulty based on what happend
    private void RaiseDifficulty()
    {
        // lets check what health remains
        float health1 = earth.health / earth.maxHealth;
        float health2 = health / maxHealth;
        bool playingTutorial = lev.levelFile.Contains("level1");

        // earth first
        // you did amazing
        if (health1 >= 1 && !playingTutorial)
        {
            earthFails -= 3;
            SetEarthDifficulty();
        }
        // you did good
        else if (health1 > 0.9f && !playingTutorial)
        {
            earthFails -= 2;
            SetEarthDifficulty();
        }
        // you partially did good
        else if (health1 > 0.7f)
        {
            earthFails--;
            SetEarthDifficulty();
        }

        // now the player
        // you did amazing
        if (health2 >= 1 && !playingTutorial)
        {
            playerFails -= 3;
            SetPlayerDifficulty();
        }
        // you did good
        else if (health2 > 0.9f && !playingTutorial)
        {
            playerFails -= 2;
            SetPlayerDifficulty();
        }
        // you partially did good
        else if (health2 > 0.7f)
        {
            playerFails--;
            SetPlayerDifficulty();
        }
    }

    // reset the game
    public void Reset()
    {
        // reset difficulty
        SetEarthLevels(0, 0, 0, 0, 0);
        SetPlayerLevels(0, 0, 0, 0, 0);
        playerFails = 0;
        earthFails = 0;
        // toal stats
        totAsteroidsKilled = 0;
        totScoutsKilled = 0;
        totBrutesKilled = 0;
        totElitesKilled = 0;
        totPHealthLost = 0;
        totEHealthLost = 0;
        totShotsFired = 0;
        totMoneyMade = 0;
        // reset money and upgrades
        money = 100;
        laserSpeedLevel = 0;
        laserDamageLevel = 0;
        laserCooldownLevel = 0;
        laserShotLevel = 0;

        missileDamageLevel = 0;
        missileHomingLevel = 0;
        missileCooldownLevel = 0;
        missileAreaLevel = 0;

        blackHoleRadiusLevel = 0;
        blackHoleMoneyLevel = 0;
        blackHoleCooldownLevel = 0;
        blackHoleSpeedLevel = 0;

        ballHomingLevel = 0;
        ballCooldownLevel = 0;
        ballBounceLevel = 0;
        ballExplosionLevel = 0;

        init();
    }

    // load the game
    public void LoadGame()
    {
        lev.loaded = true;
        string savePath = Application.dataPath + "/save/save.txt";
        // with no save file yet, the load reads as an empty save and starts level 1
        StreamReader savefile = File.Exists(savePath) ? new StreamReader(savePath) : new StreamReader(Stream.Null);

        if (savefile != null)
        {
            string fileText = savefile.ReadToEnd();
            string[] lines = fileText.Split("\n"[0]);
            string level = lines[0].Trim();
            if (!level.Contains("level"))
            {
                lev.levelFile = "level1.txt";
            }
            else
            {
                // level
                lev.levelFile = level;
                // hands
                leftShotType = (shotTypes)int.Parse(lines[1]);
                rightShotType = (shotTypes)int.Parse(lines[2]);
                // money
                money = System.Single.Parse(lines[3]);
                // difficulty
                playerFails = float.Parse(lines[4]);
                SetPlayerDifficulty();
                earthFails = float.Parse(lines[5]);
                SetEarthDifficulty();
                // upgrades
                laserCooldownLevel = float.Parse(lines[6]);
                laserDamageLevel = float.Parse(lines[7]);
                laserSpeedLevel = float.Parse(lines[8]);
                laserShotLevel = float.Parse(lines[9]);

                missileCooldownLevel = float.Parse(lines[10]);
                missileDamageLevel = float.Parse(lines[11]);
                missileAreaLevel = float.Parse(lines[12]);
                missileHomingLevel = float.Parse(lines[13]);

                ballCooldownLevel = float.Parse(lines[14]);
                ballBounceLevel = float.Parse(lines[15]);
                ballExplosionLevel = float.Parse(lines[16]);
                ballHomingLevel = float.Parse(lines[17]);

                blackHoleCooldownLevel = float.Parse(lines[18]);
                blackHoleRadiusLevel = float.Parse(lines[19]);
                blackHoleSpeedLevel = float.Parse(lines[20]);
                blackHoleMoneyLevel = float.Parse(lines[21]);
                // stats
                totAsteroidsKilled = float.Parse(lines[22]);
                totScoutsKilled = float.Parse(lines[23]);
                totBrutesKilled = float.Parse(lines[24]);
                totElitesKilled = float.Parse(lines[25]);
                totPHealthLost = float.Parse(lines[26]);
                totEHealthLost = float.Parse(lines[27]);
                totShotsFired = float.Parse(lines[28]);
                totMoneyMade = float.Parse(lines[29]);
            }
            savefile.Close();
            // unpause time
            Time.timeScale = 1;
            lev.loadLevel(lev.levelFile);
        }
    }

    // save stuff
    public void BeginSaveWrite()
    {
        saveFile = File.CreateText(Application.dataPath + "/save/save.txt");
        saveFile.AutoFlush = true;
    }

    public void SaveGame()
    {
        string level = lev.levelFile;
        // hands
        int leftType = (int)leftShotType;
        int rightType = (int)rightShotType;
        // stats
        string playerDeaths = totPHealthLost.ToString();
        string eDeaths = totEHealthLost.ToString();
        string startMoney = startingMoney.ToString();

        string nl = dataFile.NewLine;
        string write = level + nl;
        write += leftType.ToString() + nl;
        write += rightType.ToString() + nl;
        write += startMoney + nl;

        write += playerFails.ToString() + nl;
        write += earthFails.ToString() + nl;

        write += laserCooldownLevel.ToString() + nl;
        write += laserDamageLevel.ToString() + nl;
        write += laserSpeedLevel.ToString() + nl;
        write += laserShotLevel.ToString() + nl;

        write += missileCooldownLevel.ToString() + nl;
        write += missileDamageLevel.ToString() + nl;
        write += missileAreaLevel.ToString() + nl;
        write += missileHomingLevel.ToString() + nl;

        write += ballCooldownLevel.ToString() + nl;
        write += ballBounceLevel.ToString() + nl;
        write += ballExplosionLevel.ToString() + nl;
        write += ballHomingLevel.ToString() + nl;

        write += blackHoleCooldownLevel.ToString() + nl;
        write += blackHoleRadiusLevel.ToString() + nl;
        write += blackHoleSpeedLevel.ToString() + nl;
        write += blackHoleMoneyLevel.ToString() + nl;

        write += totAsteroidsKilled.ToString() + nl;
        write += totScoutsKilled.ToString() + nl;
        write += totBrutesKilled.ToString() + nl;
        write += totElitesKilled.ToString() + nl;
        write += playerDeaths + nl;
        write += eDeaths + nl;
        write += totShotsFired.ToString() + nl;
        write += totMoneyMade.ToString() + nl;
        saveFile.WriteLine(write);
        saveFile.Close();
    }

    /* hit sound */
    void OnCollisionEnter(Collision collision)
    {
        //play the sound
        GameObject.Find("effectsFactory").GetComponent<effectsFactory>().createSound(this.transform.position, hitSounds[UnityEngine.Random.Range(0, hitSounds.Length)], 1f);
    }
}
