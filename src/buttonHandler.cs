/*
 * Reacts to a stylus pointed at world-space buttons. Each frame Update casts a ray from the
 * stylus, and on a fresh press over a collider tagged "button" it passes that collider's name to
 * onButton, whose switch runs the matching action. The actions cover the pause and options menus,
 * equipping weapons per side with a matching upgrade submenu, buying and refunding upgrades
 * through reflection on the player, info panels, a help pager, level and game summaries, and two
 * tutorial chains. In each chain, a panel's OK button clears the current panel and arrows and
 * spawns the next. Scene objects found by tag or name carry most of the shared state, and the
 * presence of a tagged object (info, specialinfo, fogCheck) acts as the flag that gates or toggles
 * behavior.
 */
using UnityEngine;
using System;

/// <summary>
/// Update reads the stylus every frame without a null check, so a myStylus must exist in the scene
/// by the time Start runs.
/// </summary>
public class buttonHandler : MonoBehaviour {

    public AudioClip clickSound;
    public GameObject battlementMenu;
    /// <summary>
    /// Upgrade submenu prefabs for each weapon, spawned under the weapon menu on the side where
    /// that weapon is equipped.
    /// </summary>
    public GameObject laserMenu;
    public GameObject missileMenu;
    public GameObject ballMenu;
    public GameObject blackholeMenu;
    /// <summary>
    /// Label materials swapped onto a side's equipped label and title so both show the weapon just
    /// chosen.
    /// </summary>
    public Material laserText;
    public Material missileText;
    public Material sphereText;
    public Material blackholeText;
    /// <summary>
    /// Per-side equipped labels. Child 0 of each is renamed to the chosen weapon's info case name,
    /// so pressing that child opens the matching weapon info panel.
    /// </summary>
    public GameObject leftEquipped;
    public GameObject rightEquipped;
    public GameObject leftTitle;
    public GameObject rightTitle;
    /// <summary>
    /// The pause and options menus replace each other 0.25 in front of the player when moving
    /// between them.
    /// </summary>
    public GameObject pause;
    public GameObject options;
    /// <summary>
    /// Checkmark prefab. An instance tagged fogCheck under the fog button is the fog toggle's only
    /// state.
    /// </summary>
    public GameObject check;
    public GameObject level1;
    /// <summary>
    /// Tutorial panel prefabs, shown one after another as each panel's OK button is pressed; see
    /// the tutorial cases near the end of onButton.
    /// </summary>
    public GameObject weaponMenuInfo;
    public GameObject equipWeaponsInfo1;
    public GameObject equipWeaponsInfo2;
    public GameObject upgradeInfo1;
    public GameObject upgradeInfo2;
    public GameObject upgradeInfo3;
    public GameObject hudInfo;
    public GameObject hudInfo2;
    public GameObject hudInfo3;
    public GameObject controlsInfo;
    public GameObject controlsInfo2;
    /// <summary>
    /// Pointer prefab placed next to the HUD or menu part that the current tutorial panel
    /// describes.
    /// </summary>
    public GameObject arrow;
    /// <summary>
    /// Info panel prefabs for each upgrade stat and weapon, spawned in front of the weapon menu by
    /// the info case of the same or related name.
    /// </summary>
    public GameObject cooldownInfo;
    public GameObject damageInfo;
    public GameObject multishotInfo;
    public GameObject speedInfo;
    public GameObject homingAbilityInfo;
    public GameObject explosionRadiusInfo;
    public GameObject maxBounceInfo;
    public GameObject radiusInfo;
    public GameObject moneySalvagedInfo;
    public GameObject homingRadiusInfo;
    public GameObject blackholeInfo;
    public GameObject sphereInfo;
    public GameObject laserInfo;
    public GameObject missileInfo;
    /// <summary>
    /// Credits text and its menu, spawned together when the game summary is dismissed.
    /// </summary>
    public GameObject credits;
    public GameObject creditsMenu;
    /// <summary>
    /// Scratch reference to the object just instantiated, reused across cases to set its tag or
    /// parent right after creation.
    /// </summary>
    private GameObject m;
    /// <summary>
    /// Scratch x offset from the weapon menu's center where a side's submenu is placed.
    /// </summary>
    private float xpos;
    /// <summary>
    /// Player controller found once at Start. gameRestart fetches it again before calling Reset.
    /// </summary>
    private playerController player;
    private myStylus stylus;
    /// <summary>
    /// True once the stylus button has been seen released. A press acts only while this is true, so
    /// holding the button down produces a single click.
    /// </summary>
    private bool hold;
    /// <summary>
    /// Last raycast result from Update. The upgrade cases read the pressed button's component
    /// through it, so they rely on onButton being called from Update.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Page index for the help pager: 0, 1 or 2, set back to 0 after the last page.
    /// </summary>
    private int helpMenuCounter;

    // Use this for initialization
    void Start() {
        // Time.timeScale is static and survives scene loads, so it is put back to normal speed
        // here.
        Time.timeScale = 1;
        // Located once; Update then reads its buttons array, position and forward vector every
        // frame.
        stylus = FindObjectOfType(typeof(myStylus)) as myStylus;
        GameObject go = GameObject.FindWithTag("Player");
        // With no object tagged Player at this point, player stays null for every case that uses
        // the cached field.
        if(go) {
            player = go.GetComponent<playerController>();
        }
    }
	
	// Update is called once per frame
    void Update() {
        // A released button this frame arms the next press.
        if (!stylus.buttons[0]) {
            hold = true;
        }

        // Ray of 100 units from the stylus tip along its forward vector; only the nearest collider
        // hit counts.
        if (Physics.Raycast(stylus.stylusPosition, stylus.stylusForward, out hit, 100f)) {
            // The collider's name, not its tag, selects the action, so button objects must be
            // named exactly as the case labels in onButton.
            if (hit.collider.tag == "button") {
                // Fires only on the first frame of a press. Trace: released (hold true), then
                // pressed over a button (click, hold false), then still pressed next frame (no
                // click).
                if (stylus.buttons[0] && hold) {
                    hold = false;
                    onButton(hit.collider.name);
                }
                overButton(hit.collider.name);
            }
        }

        // Clearing hold on every pressed frame, even when the ray misses, means pressing off a
        // button and then sliding onto one does not click.
        if (stylus.buttons[0]) {
            hold = false;
        }
    }

    /// <summary>
    /// Runs the action for one button name; names with no case fall to default and do nothing. Many
    /// cases look up scene objects by tag or name and use them directly, so those objects must
    /// exist when the case runs.
    /// </summary>
    public void onButton(string s) {
        switch (s) {
            // pause menu buttons
            case "pauseResume":
                // Normal speed is restored before the pause menu is removed.
                Time.timeScale = 1;
                Destroy(GameObject.FindGameObjectWithTag("pauseMenu"));
                break;
            case "pauseQuit":
                Application.Quit();
                break;
            case "pauseRestart":
                playerController tempPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>();
                // The flag is cleared before RestartLevel runs, so the restart sees it as false.
                tempPlayer.failRestart = false;
                tempPlayer.RestartLevel();
                Destroy(GameObject.FindGameObjectWithTag("pauseMenu"));
                break;
            case "pauseControls":
                Destroy(GameObject.FindGameObjectWithTag("pauseMenu"));
                // Opens the HUD tutorial at its first panel, with arrows 0.4 below both health
                // bars. Pressing its OK button then walks the hudInfoOk chain further down.
                Instantiate(hudInfo, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                m = (GameObject)Instantiate(arrow, GameObject.Find("earfHealthBar").transform.position + new Vector3(0f, -0.4f, 0f),
                    Quaternion.identity * Quaternion.Euler(0f, 0f, -90f));
                // Parented to the bar so the arrow follows it.
                m.transform.parent = GameObject.Find("earfHealthBar").transform;
                m = (GameObject)Instantiate(arrow, GameObject.Find("playerHealthBar").transform.position + new Vector3(0f, -0.4f, 0f),
                    Quaternion.identity * Quaternion.Euler(0f, 0f, -90f));
                m.transform.parent = GameObject.Find("playerHealthBar").transform;
                break;
            case "pauseOptions":
                Destroy(GameObject.FindGameObjectWithTag("pauseMenu"));
                // Options panel replaces the pause menu at the same distance in front of the
                // player.
                Instantiate(options, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.25f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;

            
            // options buttons
            case "optionsBack":
                Destroy(GameObject.FindGameObjectWithTag("options"));
                // Back swaps in a fresh pause menu at the spot the options panel used.
                Instantiate(pause, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.25f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;
            case "optionsFog":
                // The checkmark's existence is the toggle state. None means fog is off, so a check
                // is added and fog enabled; otherwise the check is removed and fog disabled.
                if (GameObject.FindGameObjectWithTag("fogCheck") == null) {
                    m = (GameObject)Instantiate(check, GameObject.Find("optionsFog").transform.position + new Vector3(0f, 0f, -0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                    m.tag = "fogCheck";
                    // Parented to the fog button so it sits on the button and is removed along
                    // with the options menu.
                    m.transform.parent = GameObject.Find("optionsFog").transform;
                    RenderSettings.fog = true;
                } else {
                    Destroy(GameObject.FindGameObjectWithTag("fogCheck"));
                    RenderSettings.fog = false;
                }
                break;
            case "optionsCutoff":

                break;


            // equipped weapons
            case "leftLaser":
                // Equip steps, the same for each weapon and side: set the player's shot type,
                // clear that side's submenu, show the weapon's label and title, point the info
                // child at the weapon, then spawn the weapon's upgrade submenu.
                player.leftShotType = playerController.shotTypes.laser;
                // Clearing first keeps at most one submenu per side. Destroy only takes effect at
                // the end of the frame.
                destroyLeftSubMenus();
                leftEquipped.renderer.material = laserText;
                leftTitle.renderer.material = laserText;
                // Renaming the child routes a press on it to the laserInfo case.
                leftEquipped.transform.GetChild(0).gameObject.name = "laserInfo";
                // Half the x distance from the center separator to the left one, which is the
                // middle of the left half. Example: left at -1 and center at 0 give -0.5.
                xpos = (GameObject.Find("leftSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(laserMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                // The tag lets destroyLeftSubMenus and the upgrade tutorial find this submenu
                // later.
                m.tag = "leftShopSubMenu";
                // Parented so it goes away when startWave destroys the weapon menu.
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "leftMissile":
                player.leftShotType = playerController.shotTypes.missile;
                destroyLeftSubMenus();
                leftEquipped.renderer.material = missileText;
                leftTitle.renderer.material = missileText;
                leftEquipped.transform.GetChild(0).gameObject.name = "missileInfo";
                xpos = (GameObject.Find("leftSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(missileMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                m.tag = "leftShopSubMenu";
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "leftBounce":
                player.leftShotType = playerController.shotTypes.ball;
                destroyLeftSubMenus();
                leftEquipped.renderer.material = sphereText;
                leftTitle.renderer.material = sphereText;
                leftEquipped.transform.GetChild(0).gameObject.name = "sphereInfo";
                xpos = (GameObject.Find("leftSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(ballMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                m.tag = "leftShopSubMenu";
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "leftBlackhole":
                player.leftShotType = playerController.shotTypes.blackHole;
                destroyLeftSubMenus();
                leftEquipped.renderer.material = blackholeText;
                leftTitle.renderer.material = blackholeText;
                leftEquipped.transform.GetChild(0).gameObject.name = "blackholeInfo";
                xpos = (GameObject.Find("leftSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(blackholeMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                m.tag = "leftShopSubMenu";
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;

            // Mirrors the left cases. The offset uses the right separator, so the submenu lands in
            // the middle of the right half and is tagged rightShopSubMenu.
            case "rightLaser":
                player.rightShotType = playerController.shotTypes.laser;
                destroyRightSubMenus();
                rightEquipped.renderer.material = laserText;
                rightTitle.renderer.material = laserText;
                rightEquipped.transform.GetChild(0).gameObject.name = "laserInfo";
                xpos = (GameObject.Find("rightSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(laserMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                m.tag = "rightShopSubMenu";
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "rightMissile":
                player.rightShotType = playerController.shotTypes.missile;
                destroyRightSubMenus();
                rightEquipped.renderer.material = missileText;
                rightTitle.renderer.material = missileText;
                rightEquipped.transform.GetChild(0).gameObject.name = "missileInfo";
                xpos = (GameObject.Find("rightSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(missileMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                m.tag = "rightShopSubMenu";
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "rightBounce":
                player.rightShotType = playerController.shotTypes.ball;
                destroyRightSubMenus();
                rightEquipped.renderer.material = sphereText;
                rightTitle.renderer.material = sphereText;
                rightEquipped.transform.GetChild(0).gameObject.name = "sphereInfo";
                xpos = (GameObject.Find("rightSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(ballMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                m.tag = "rightShopSubMenu";
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "rightBlackhole":
                player.rightShotType = playerController.shotTypes.blackHole;
                destroyRightSubMenus();
                rightEquipped.renderer.material = blackholeText;
                rightTitle.renderer.material = blackholeText;
                rightEquipped.transform.GetChild(0).gameObject.name = "blackholeInfo";
                xpos = (GameObject.Find("rightSeparator").transform.position.x - GameObject.Find("centerSeparator").transform.position.x)/2f;
                m = (GameObject)Instantiate(blackholeMenu, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(xpos, 0f, 0f), Quaternion.Euler(90f, 180f, 0f));
                m.tag = "rightShopSubMenu";
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;


            case "startWave":
                // Blocked while any info or specialinfo panel is open, so open panels must be
                // closed before the wave can start.
                if (GameObject.FindGameObjectWithTag("info") == null && GameObject.FindGameObjectWithTag("specialinfo") == null) {
                    // Both submenus and the weapon menu are removed before player.init starts
                    // play.
                    destroyRightSubMenus();
                    destroyLeftSubMenus();
                    Destroy(GameObject.FindGameObjectWithTag("weaponMenu"));
                    player.init();
                    // Any level file name containing level1, such as level1.txt, gets the HUD
                    // tutorial and keeps the current time scale until controlsInfo2Ok sets it to
                    // 1. Other levels resume at normal speed at once.
                    if (GameObject.Find("LevelLoader").GetComponent<LevelLoader>().levelFile.Contains("level1")) {
                        Instantiate(hudInfo, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                        m = (GameObject)Instantiate(arrow, GameObject.Find("earfHealthBar").transform.position + new Vector3(0f, -0.4f, 0f),
                            Quaternion.identity * Quaternion.Euler(0f, 0f, -90f));
                        m.transform.parent = GameObject.Find("earfHealthBar").transform;
                        m = (GameObject)Instantiate(arrow, GameObject.Find("playerHealthBar").transform.position + new Vector3(0f, -0.4f, 0f),
                            Quaternion.identity * Quaternion.Euler(0f, 0f, -90f));
                        m.transform.parent = GameObject.Find("playerHealthBar").transform;
                    } else {
                        Time.timeScale = 1.0f;
                    }
                }
                break;

            
            //upgrade menu
            case "upgradePlus":
                // Upgrades are disabled while an info panel is open.
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    // The component comes from the collider the last raycast hit, which is the
                    // button just pressed.
                    upgradePlus buttonData = hit.collider.gameObject.GetComponent<upgradePlus>();
                    // The stat is read by name through reflection. varName must name a float field
                    // that GetField finds (public instance by default), or the lookup or the cast
                    // fails.
                    float tempf = (float)player.GetType().GetField(buttonData.varName).GetValue(player);
                    // Levels run from 0 to 4. Example: level 3, money 100 and cost 40 buy level 4
                    // with 60 left; at level 4, further presses change nothing.
                    if (tempf < 4 && player.money >= buttonData.cost) {
                        player.money -= buttonData.cost;
                        player.GetType().GetField(buttonData.varName).SetValue(player, tempf + 1);
                    }
                }
                break;
            case "upgradeMinus":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    upgradeMinus buttonData = hit.collider.gameObject.GetComponent<upgradeMinus>();
                    float tempf = (float)player.GetType().GetField(buttonData.varName).GetValue(player);
                    // Lowers the level by one, never below 0, and adds back the cost stored on
                    // this minus button.
                    if (tempf > 0) {
                        player.money += buttonData.cost;
                        player.GetType().GetField(buttonData.varName).SetValue(player, tempf - 1);
                    }
                }
                break;

            #region infoButtons
            
            // Each info case spawns its panel 0.5 toward -z from the weapon menu's center, and
            // only when no info panel exists, so these cases never stack panels.
            case "cooldownInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(cooldownInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "maxBounceInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(maxBounceInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "explosionRadiusInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(explosionRadiusInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "homingRadiusInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(homingRadiusInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "radiusInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(radiusInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "speedInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(speedInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "moneySalvagedInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(moneySalvagedInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            // The button named shotInfo opens the multishotInfo panel.
            case "shotInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(multishotInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "damageInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(damageInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "homingAbilityInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(homingAbilityInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;

            // Reached from an equipped label's renamed child as well as from any button carrying
            // this name.
            case "laserInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(laserInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "missileInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(missileInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "sphereInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(sphereInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;
            case "blackholeInfo":
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Instantiate(blackholeInfo, GameObject.FindGameObjectWithTag("weaponMenu").transform.position + new Vector3(0f, 0f, -0.5f), Quaternion.Euler(90f, 180f, 0f));
                }
                break;

            case "InfoOk":
                // Closes every object tagged info.
                destroyInfoBlerbs();
                break;
            #endregion



            //help menu
            case "helpContinue":
                // Pager: each press runs the step for the current page, then advances the counter
                // below.
                switch (helpMenuCounter) {
                    case 0:
                        // Page 0: clear the text and turn the second controls page 180 degrees
                        // into view.
                        GameObject.Find("helpText").GetComponent<TextMesh>().text = string.Empty;
                        GameObject.Find("controlsPage2").transform.Rotate(0f, 0f, 180f);
                        break;
                    case 1:
                        // Page 1: show the numbered HUD legend, turn the controls page back by
                        // another 180 degrees and turn the HUD image into view.
                        GameObject.Find("helpText").GetComponent<TextMesh>().text =
                            "1: Earth health\n2: Battlement health\n3: Current amount of money\n4: The Earth. Defend this\n5: Aiming laser";
                        GameObject.Find("controlsPage2").transform.Rotate(0f, 0f, 180f);
                        GameObject.Find("hudImage").transform.Rotate(0f, 0f, 180f);
                        break;
                    case 2:
                        // Page 2 closes the quick help, starts the player and builds the weapon
                        // menu at normal speed.
                        Destroy(GameObject.FindGameObjectWithTag("helpMenuQuick"));
                        Time.timeScale = 1;
                        player.init();
                        GameObject.Find("LevelLoader").GetComponent<LevelLoader>().createWeaponMenu();
                        // Set to -1 so the increment below leaves it at 0 for the next time the
                        // help is used.
                        helpMenuCounter = -1;
                        Time.timeScale = 1;
                        break;
                }
                helpMenuCounter++;
                break;


            //level summary
            case "LevelSummaryContinue":
                // Advances to the next level. The loader's nextFile, with surrounding whitespace
                // trimmed, becomes levelFile and is loaded.
                Destroy(GameObject.FindGameObjectWithTag("levelSummary"));
                Time.timeScale = 1;
                LevelLoader loader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
                loader.levelFile = loader.nextFile.Trim();
                loader.loadLevel(loader.levelFile);
                break;

            
            //game summary
            case "GameSummaryContinue":
                Destroy(GameObject.FindGameObjectWithTag("gameSummary"));
                Time.timeScale = 1;
                // Credits go 0.5 and their menu 0.3 in front of the player.
                Instantiate(credits, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.5f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                Instantiate(creditsMenu, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.3f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;

            //credits menu
            case "gameRestart":
                // Restart from the credits: remove both credit objects, reset the player and load
                // level1.txt, which matches the level1 check in startWave again.
                Destroy(GameObject.FindGameObjectWithTag("credits"));
                Destroy(GameObject.FindGameObjectWithTag("creditsMenu"));
                // The player is fetched again from the scene before Reset rather than taken from
                // the cached field.
                player = GameObject.FindGameObjectWithTag("Player").GetComponent<playerController>();
                player.Reset();
                LevelLoader loader2 = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
                loader2.levelFile = "level1.txt";
                loader2.loadLevel(loader2.levelFile);
                break;


            //main menu
            case "mainStart":
                // Scenes are loaded by name, so scenes named main and tutorial must be in the
                // build settings.
                Application.LoadLevel("main");
                break;
            case "mainExit":
                Application.Quit();
                break;
            case "mainTut":
                Application.LoadLevel("tutorial");
                break;
            case "mainCredits":

                break;
            
            //intro
            case "introContinue":
                // Ignored while an info panel is open. Otherwise it closes the intro and opens the
                // weapon menu at normal speed.
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Destroy(GameObject.FindGameObjectWithTag("intro"));
                    Time.timeScale = 1;
                    GameObject.Find("LevelLoader").GetComponent<LevelLoader>().createWeaponMenu();
                }
                break;
            case "level1IntroContinue":
                // The level 1 version also spawns weaponMenuInfo, which starts the weapon
                // tutorial, before the menu is built.
                if (GameObject.FindGameObjectWithTag("info") == null) {
                    Destroy(GameObject.FindGameObjectWithTag("intro"));
                    Time.timeScale = 1;
                    Instantiate(weaponMenuInfo, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                    GameObject.Find("LevelLoader").GetComponent<LevelLoader>().createWeaponMenu();
                }
                break;
            // Weapon tutorial chain, one case per OK button. Each case clears the current panel
            // and arrows, then spawns the next panel: weaponMenuInfo, equipWeaponsInfo1,
            // equipWeaponsInfo2, upgradeInfo1, upgradeInfo2, upgradeInfo3.
            case "weaponInfoOk":
                destroyInfoBlerbs();
                Instantiate(equipWeaponsInfo1, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                // Arrows 0.2 to the side of both missile buttons, rotated to face each other, and
                // parented to the weapon menu so they are removed with it.
                m = (GameObject)Instantiate(arrow, GameObject.Find("leftMissile").transform.position + new Vector3(0.2f, 0f, 0f),
                    Quaternion.identity * Quaternion.Euler(90f, 180f, 180f));
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                m = (GameObject)Instantiate(arrow, GameObject.Find("rightMissile").transform.position + new Vector3(-0.2f, 0f, 0f),
                    Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "equipInfo1Ok":
                destroyInfoBlerbs();
                destroyArrows();
                Instantiate(equipWeaponsInfo2, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;
            case "equipInfo2Ok":
                // This step clears specialinfo objects instead of info ones before moving on.
                destroySpecialInfo();
                destroyArrows();
                Instantiate(upgradeInfo1, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                // Arrows go under the money icon and under the right submenu's moneyIcons child. A
                // right submenu with that child must exist, since the position is read straight
                // from the lookup.
                m = (GameObject)Instantiate(arrow, GameObject.Find("moneyIcon").transform.position + new Vector3(0f, -0.2f, 0f),
                    Quaternion.identity * Quaternion.Euler(0f, 0f, -90f));
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                m = (GameObject)Instantiate(arrow, GameObject.FindGameObjectWithTag("rightShopSubMenu").transform.FindChild("moneyIcons").transform.position + new Vector3(0f, -0.2f, 0f),
                    Quaternion.identity * Quaternion.Euler(0f, 0f, -90f));
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "upgradeInfo1Ok":
                destroyArrows();
                destroyInfoBlerbs();
                Instantiate(upgradeInfo2, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0.7f, 0f, 0.01f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                // A left submenu with a cooldownInfo child must exist here for the arrow's
                // position.
                m = (GameObject)Instantiate(arrow, GameObject.FindGameObjectWithTag("leftShopSubMenu").transform.FindChild("cooldownInfo").transform.position + new Vector3(0f, -0.2f, 0f),
                    Quaternion.identity * Quaternion.Euler(0f, 0f, -90f));
                m.transform.parent = GameObject.FindGameObjectWithTag("weaponMenu").transform;
                break;
            case "upgradeInfo2Ok":
                destroyArrows();
                destroySpecialInfo();
                Instantiate(upgradeInfo3, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0.7f, 0f, 0.05f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;
            // Last weapon tutorial step; no panel follows.
            case "upgradeInfo3Ok":
                destroyArrows();
                destroySpecialInfo();
                break;
            // HUD tutorial chain: hudInfo, hudInfo2, hudInfo3, controlsInfo, controlsInfo2, after
            // which controlsInfo2Ok restores normal speed.
            case "hudInfoOk":
                destroyArrows();
                destroyInfoBlerbs();
                Instantiate(hudInfo2, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                
                // Cooldown bar arrows are parented to the player, not the weapon menu, so they
                // stay with the HUD.
                m = (GameObject)Instantiate(arrow, GameObject.Find("leftCooldownBar").transform.position + new Vector3(0.2f, 0f, 0f), 
                    Quaternion.identity * Quaternion.Euler(90f, 180f, 180f));
                m.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
                m = (GameObject)Instantiate(arrow, GameObject.Find("rightCooldownBar").transform.position + new Vector3(-0.2f, 0f, 0f), 
                    Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                m.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
                break;
            
            case "hudInfo2Ok":
                destroyArrows();
                destroyInfoBlerbs();
                Instantiate(hudInfo3, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                // The arrow sits 0.2 above the progress bar, rotated to point down at it.
                m = (GameObject)Instantiate(arrow, GameObject.Find("levelProgressBar").transform.position + new Vector3(0f, 0.2f, 0f), 
                    Quaternion.identity * Quaternion.Euler(0f, 0f, 90f));
                m.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
                break;
            case "hudInfo3Ok":
                destroyArrows();
                destroyInfoBlerbs();
                Instantiate(controlsInfo, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;
            case "controlsInfoOk":
                destroyArrows();
                destroyInfoBlerbs();
                Instantiate(controlsInfo2, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;
            case "controlsInfo2Ok":
                destroyArrows();
                destroyInfoBlerbs();
                // Ends the HUD tutorial, whether it started from startWave or pauseControls, by
                // resuming normal speed.
                Time.timeScale = 1;
                break;
            // Clears every tutorial object and restarts the weapon tutorial from its first panel.
            case "help":
                destroyArrows();
                destroyInfoBlerbs();
                destroySpecialInfo();
                Instantiate(weaponMenuInfo, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0f, 0f, 0.1f), Quaternion.identity * Quaternion.Euler(90f, 180f, 0f));
                break;

            //opener
            case "openerContinue":
                // Same level advance as LevelSummaryContinue, but closing the intro instead of a
                // summary.
                Destroy(GameObject.FindGameObjectWithTag("intro"));
                Time.timeScale = 1;
                LevelLoader loader1 = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
                loader1.levelFile = loader1.nextFile.Trim();
                loader1.loadLevel(loader1.levelFile);
                break;

            case "loadGame":
                // Closes the intro and leaves loading the saved game to the player.
                Destroy(GameObject.FindGameObjectWithTag("intro"));
                player.LoadGame();
                break;

            default:
                break;
        }
    }

    private void overButton(string s) {
        switch (s) {
            default:
                break;
        }
    }

    /// <summary>
    /// Destroys every object with one tag; no match does nothing. The loop variable hides the m
    /// field inside these helpers.
    /// </summary>
    private void destroyLeftSubMenus() {
        foreach (GameObject m in GameObject.FindGameObjectsWithTag("leftShopSubMenu")) {
            Destroy(m);
        }
    }

    private void destroyRightSubMenus() {
        foreach (GameObject m in GameObject.FindGameObjectsWithTag("rightShopSubMenu")) {
            Destroy(m);
        }
    }

    private void destroyInfoBlerbs() {
        foreach (GameObject m in GameObject.FindGameObjectsWithTag("info")) {
            Destroy(m);
        }
    }

    private void destroySpecialInfo() {
        foreach (GameObject m in GameObject.FindGameObjectsWithTag("specialinfo")) {
            Destroy(m);
        }
    }

    private void destroyArrows() {
        foreach (GameObject m in GameObject.FindGameObjectsWithTag("arrow")) {
            Destroy(m);
        }
    }
}
