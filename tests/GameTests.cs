/*
 * One test a game job, typed through the example's scenes as a user would.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays each game job through the "menu", "main" and "tutorial" scenes with typed clicks, key
/// presses and waits. Each test then checks text output, Time.timeScale, cloned objects and player
/// fields.
/// </summary>
public class GameTests
{
	[Fact]
	public void MainMenuStartsTheGameOrTheTutorialAndExits()
	{
		// A fresh Play is needed for each menu button, because each click leaves the menu.
		var play = new Play("menu");
		Assert.Contains("text levelText: opening", play.Type("click mainStart\nwait 0.2"));
		play = new Play("menu");
		Assert.Contains("text levelText: demo", play.Type("click mainTut\nwait 0.2"));
		play = new Play("menu");
		play.Type("click mainExit");
		Assert.True(play.Quit);
	}

	[Fact]
	public void LevelOnePassesAndItsSummaryLeadsToLevelTwo()
	{
		var play = new Play("main");
		// Play.ToLevel1Wave is the click script that runs from the opener into level 1's first
		// wave. Other tests cut it at "click level1IntroContinue" or at "click startWave" to
		// replay only part of it.
		string text = play.Type(Play.ToLevel1Wave);
		Assert.DoesNotContain("error", text);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Play.Find("Level1Intro(Clone)"));
		// Level 1 passes within 31 s. Its summary appears only after about four more seconds, and
		// time stops (timeScale 0) while the summary is up.
		text = play.Type("wait 31");
		Assert.Contains("text Output: Level Passed!", text);
		Assert.DoesNotContain("summaryText", text);
		text = play.Type("wait 4.1");
		Assert.Contains("text summaryText: Asteroids Killed:", text);
		Assert.Equal(0f, Time.timeScale);
		// Continuing from the summary loads level 2, with its intro and the Saving clone.
		text = play.Type("click LevelSummaryContinue\nwait 0.2");
		Assert.Contains("text levelText: level2", text);
		Assert.NotNull(Play.Find("Level2Intro(Clone)"));
		Assert.NotNull(Play.Find("Saving(Clone)"));
	}

	[Fact]
	public void StartingALevelSavesAndTheOpenerLoadsIt()
	{
		// the save file as shipped names no level: loading starts level 1
		Assert.Contains("text levelText: level1", new Play("main").Type("wait 0.2\nclick loadGame\nwait 0.2"));
		var play = new Play("main");
		play.Type("wait 0.2\nclick openerContinue\nwait 0.2");
		// The save's first line names the level file to start, and each Play has its own DataPath.
		string save = Path.Combine(play.DataPath, "save", "save.txt");
		Assert.Equal("level1.txt", File.ReadAllLines(save)[0]);
		// This replays level 1 from its intro, but first puts the ball weapon on the right and
		// buys one bounce upgrade. 35.2 s covers the 31 s pass plus the summary delay.
		play.Type(Play.ToLevel1Wave.Substring(Play.ToLevel1Wave.IndexOf("click level1IntroContinue")).Replace("click startWave", "click rightBounce\nclick ballMenu(Clone)/ballBounceLevel/upgradePlus\nclick startWave"));
		play.Type("wait 35.2\nclick LevelSummaryContinue\nwait 0.2");
		Assert.Equal("level2.txt", File.ReadAllLines(save)[0]);

		var saved = Play.Get<playerController>("Player");
		float money = saved.money;
		play = new Play("main");
		// The save is copied into the new Play's own data folder, since that is where loadGame
		// reads it from.
		File.Copy(save, Path.Combine(play.DataPath, "save", "save.txt"), true);
		// Loading restores the weapons, the money and the ball bounce level that were saved. It
		// opens the Level2Intro without showing Saving.
		string text = play.Type("wait 0.2\nclick loadGame\nwait 0.2");
		Assert.Contains("text levelText: level2", text);
		var player = Play.Get<playerController>("Player");
		Assert.Equal(playerController.shotTypes.laser, player.leftShotType);
		Assert.Equal(playerController.shotTypes.ball, player.rightShotType);
		Assert.Equal(money, player.money);
		Assert.Equal(1f, player.ballBounceLevel);
		Assert.NotNull(Play.Find("Level2Intro(Clone)"));
		Assert.Null(Play.Find("Saving(Clone)"));
	}

	[Fact]
	public void WeaponShopEquipsAndUpgradesWithinMoneyAndCaps()
	{
		// The script stops just before startWave, so the weapon shop is still open.
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave.Substring(0, Play.ToLevel1Wave.IndexOf("click startWave")));
		var player = Play.Get<playerController>("Player");
		play.Type("click leftBounce");
		Assert.Equal(playerController.shotTypes.ball, player.leftShotType);
		Assert.NotNull(Play.Find("ballMenu(Clone)"));
		Assert.NotNull(Play.Find("LeftEquipped/sphereInfo"));
		// Each upgrade here costs 50 out of the starting 100. A third plus with 0 money left is
		// refused, and a minus refunds 50.
		play.Type("click ballMenu(Clone)/ballCooldownLevel/upgradePlus");
		Assert.Equal(1f, player.ballCooldownLevel);
		Assert.Equal(50f, player.money);
		play.Type("click ballMenu(Clone)/ballCooldownLevel/upgradePlus");
		Assert.Equal(2f, player.ballCooldownLevel);
		Assert.Equal(0f, player.money);
		play.Type("click ballMenu(Clone)/ballCooldownLevel/upgradePlus");
		Assert.Equal(2f, player.ballCooldownLevel);
		play.Type("click ballMenu(Clone)/ballCooldownLevel/upgradeMinus");
		Assert.Equal(1f, player.ballCooldownLevel);
		Assert.Equal(50f, player.money);
		play.Type("click LeftEquipped/sphereInfo");
		Assert.NotNull(Play.Find("sphereInfoPanel(Clone)"));
		play.Type("click InfoOk");
		Assert.Null(Play.Find("sphereInfoPanel(Clone)"));
		// From level 1 with 1000 money, four pluses stop at the cap of 4. Three of them succeed at
		// 50 each, so 1000 - 150 = 850.
		player.money = 1000;
		for (int i = 0; i < 4; i++) play.Type("click ballMenu(Clone)/ballCooldownLevel/upgradePlus");
		Assert.Equal(4f, player.ballCooldownLevel);
		Assert.Equal(850f, player.money);
	}

	[Fact]
	public void PauseMenuResumesRestartsShowsControlsOptionsAndQuits()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave);
		// P pauses the game: it sets timeScale to 0 and opens PauseMenu. optionsFog toggles
		// RenderSettings.fog on each click.
		play.Type("key P");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Play.Find("PauseMenu(Clone)"));
		play.Type("click pauseOptions\nclick optionsFog");
		Assert.True(RenderSettings.fog);
		play.Type("click optionsFog");
		Assert.False(RenderSettings.fog);
		play.Type("click optionsBack\nclick pauseResume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Play.Find("PauseMenu(Clone)"));
		// The controls page shows the HUD hints with two arrows. Time only runs again after all
		// five OK buttons are clicked.
		play.Type("key P\nclick pauseControls");
		Assert.NotNull(Play.Find("hudInfo(Clone)"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("arrow").Length);
		play.Type("click hudInfoOk\nclick hudInfo2Ok\nclick hudInfo3Ok\nclick controlsInfoOk\nclick controlsInfo2Ok");
		Assert.Equal(1f, Time.timeScale);
		play.Type("key P\nclick pauseRestart\nwait 0.2");
		Assert.NotNull(Play.Find("Level1Intro(Clone)"));
		// While the tutorial hints are up, P opens no pause menu.
		play.Type("click level1IntroContinue\nclick weaponInfoOk\nkey P");
		Assert.Null(Play.Find("PauseMenu(Clone)"));
		play.Type("click equipInfo1Ok\nclick equipInfo2Ok\nclick upgradeInfo1Ok\nclick upgradeInfo2Ok\nclick upgradeInfo3Ok\nclick startWave\nclick hudInfoOk\nclick hudInfo2Ok\nclick hudInfo3Ok\nclick controlsInfoOk\nclick controlsInfo2Ok\nkey P\nclick pauseQuit");
		Assert.True(play.Quit);
	}

	[Fact]
	public void StylusButtonsFireTheEquippedWeaponsWithCooldowns()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave);
		// Button 1 fires the right weapon, a homing missile here. The right cooldown bar's _Clip
		// tracks rightCooldownFactor, and the idle left bar stays at 1.
		play.Type("aim 0 100 -40\npress 1\nwait 0.1");
		Assert.Single(Object.FindObjectsOfType(typeof(homingMissileBehavior)));
		var player = Play.Get<playerController>("Player");
		Assert.InRange(player.rightCooldownFactor, 0.01f, 0.2f);
		Assert.Equal(player.rightCooldownFactor, Play.Get<Renderer>("rightCooldownBar").material.GetFloat("_Clip"), 1);
		Assert.Equal(1f, Play.Get<Renderer>("leftCooldownBar").material.GetFloat("_Clip"));
		// With the button held, the second missile comes between 1.4 s and 1.6 s after the first,
		// once the cooldown has run out.
		play.Type("wait 1.3");
		Assert.Single(Object.FindObjectsOfType(typeof(homingMissileBehavior)));
		play.Type("wait 0.2");
		Assert.Equal(2, Object.FindObjectsOfType(typeof(homingMissileBehavior)).Length);
		play.Type("release 1\npress 2\nwait 0.05");
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(LaserBehavior)));
	}

	[Fact]
	public void AKilledEnemyPaysItsRewardAndExplodes()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave + "\nwait 3");
		var player = Play.Get<playerController>("Player");
		var asteroid = (AsteroidBehavior)Object.FindObjectOfType(typeof(AsteroidBehavior));
		float money = player.money;
		// An asteroid at health 0 is gone within 0.04 s. It pays 3, counts one kill and leaves an
		// explosion behind.
		asteroid.GetComponent<DamageController>().health = 0;
		play.Type("wait 0.04");
		Assert.True(asteroid == null);
		Assert.Equal(money + 3f, player.money);
		Assert.Equal(1f, player.asteroidsKilled);
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(asteroidExplodeScript)));
	}

	[Fact]
	public void EarthAtZeroFailsTheLevelAndRestartsIt()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave + "\nwait 1");
		// Earth at 0 fails the level. About five seconds later the level starts again with Earth
		// at 160 health and the output cleared.
		string text = play.Type("set Earth EarthBehavior health 0\nwait 0.1");
		Assert.Contains("text Output: Level Failed...\\nEarth's Force Field was Destroyed!", text);
		text = play.Type("wait 5.1");
		Assert.Equal(160f, Play.Get<EarthBehavior>("Earth").health);
		Assert.Contains("text Output: \n", text);
	}
}

/// <summary>
/// Covers the longer game flows: the end of the game, the tutorial, difficulty steps after passes
/// and fails, the run log, the HUD, weapon markers and the stylus.
/// </summary>
public class GameFlowTests
{
	[Fact]
	public void AfterLevelFiveTheGameIsBeatenSummedUpCreditedAndRestarts()
	{
		// After the game is beaten and restarted, upgrades bought earlier are reset, so
		// laserDamageLevel goes from 3 to 0 and money goes to 100.
		var play = PlayAt.Level("level5.txt");
		var player = Play.Get<playerController>("Player");
		player.laserDamageLevel = 3;
		play.Type("wait 5.2\nset Mothership(Clone) DamageController health 0\nwait 20.2");
		string text = play.Type("click LevelSummaryContinue\nwait 0.1");
		Assert.Contains("text Output: You beat the game!", text);
		text = play.Type("wait 3");
		Assert.Contains("text summaryText: Total Asteroids Killed:", text);
		play.Type("click GameSummaryContinue");
		Assert.NotNull(Play.Find("Credits(Clone)"));
		text = play.Type("click gameRestart\nwait 0.2");
		Assert.Contains("text levelText: level1", text);
		Assert.NotNull(Play.Find("Level1Intro(Clone)"));
		Assert.Null(Play.Find("Credits(Clone)"));
		Assert.Equal(0f, player.laserDamageLevel);
		Assert.Equal(100f, player.money);
	}

	[Fact]
	public void TutorialHelpPagesLeadToItsWeaponMenu()
	{
		var play = new Play("tutorial");
		play.Type("wait 0.2");
		Assert.NotNull(Play.Find("Instructions(Clone)"));
		// The second helpContinue shows the page that begins "1: Earth health". The third closes
		// the instructions and opens the weapon menu.
		Assert.Contains("text helpText: 1: Earth health", play.Type("click helpContinue\nclick helpContinue"));
		play.Type("click helpContinue");
		Assert.Null(Play.Find("Instructions(Clone)"));
		Assert.NotNull(Play.Find("WeaponMenu(Clone)"));
		play.Type("click startWave");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TutorialHintsShowTheirArrowsAndHelpStartsThemAgain()
	{
		var play = new Play("main");
		play.Type("wait 0.2\nclick openerContinue\nwait 0.2\nclick level1IntroContinue");
		Assert.NotNull(Play.Find("weaponMenuInfo(Clone)"));
		play.Type("click weaponInfoOk");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("arrow").Length);
		play.Type("click equipInfo1Ok\nclick equipInfo2Ok");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("arrow").Length);
		play.Type("click startWave");
		Assert.NotNull(Play.Find("WeaponMenu(Clone)"));
		// help clears the current arrows and shows the weapon-menu hint again.
		play.Type("click help");
		Assert.Empty(GameObject.FindGameObjectsWithTag("arrow"));
		Assert.NotNull(Play.Find("weaponMenuInfo(Clone)"));
	}

	[Fact]
	public void HullAtZeroFailsLowersItsDifficultyAndKeepsMoneyByTheKeepLevel()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave + "\nwait 1");
		var player = Play.Get<playerController>("Player");
		// With 160 money, a hull failure keeps 100 of it. Resistance drops one step, to 0.875, and
		// health is refilled before Level1Intro returns.
		player.money = 160;
		string text = play.Type("set Player playerController health 0\nwait 0.1");
		Assert.Contains("text Output: Level Failed...\\nYour Hull Was Destroyed!", text);
		play.Type("wait 5.3");
		Assert.Equal(0.875f, player.damageResistance);
		Assert.Equal(100f, player.money);
		Assert.Equal(player.maxHealth, player.health);
		Assert.NotNull(Play.Find("Level1Intro(Clone)"));
	}

	[Fact]
	public void HealthRegeneratesUpToItsMaximum()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave);
		var player = Play.Get<playerController>("Player");
		// With healthRegen 0.5 and health 70, health after 0.1 s is between 71.5 and 72.6. After
		// one more second it is back at maxHealth and goes no higher.
		play.Type("set Player playerController healthRegen 0.5\nset Player playerController health 70\nwait 0.1");
		Assert.InRange(player.health, 71.5f, 72.6f);
		play.Type("wait 1");
		Assert.Equal(player.maxHealth, player.health);
	}

	[Fact]
	public void APassedLevelRaisesDifficultyByTheHealthLeft()
	{
		var play = new Play("main");
		// a short level 2 of asteroids alone
		System.IO.File.WriteAllText(System.IO.Path.Combine(play.DataPath, "levels", "level2.txt"), "5\nlevel3.txt\nasteroidSpawner,0,20,90,1,2,0,5,Earth\n");
		play = PlayAt.Level("level2.txt", play);
		var player = Play.Get<playerController>("Player");
		var earth = Play.Get<EarthBehavior>("Earth");
		// Regeneration of 1000 keeps both healths full to the end of the level.
		play.Type("set Earth EarthBehavior healthRegen 1000\nset Player playerController healthRegen 1000\nwait 5.1");
		Assert.True(player.levelPassed);
		play.Type("wait 4.1\nclick LevelSummaryContinue\nwait 0.2\nclick introContinue\nclick startWave");
		// full health: three steps down the table, to resistance level -3
		Assert.Equal(1.375f, player.damageResistance);
		Assert.Equal(1.375f, earth.damageResistance);
		Assert.Equal(-1f, player.playerSpawnMod + player.earthSpawnMod);
	}

	[Fact]
	public void EachFinishedLevelWritesARecordToTheRunLog()
	{
		// One run file appears per run.
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave + "\nwait 31");
		string[] runs = System.IO.Directory.GetFiles(System.IO.Path.Combine(play.DataPath, "data"), "run*.txt");
		Assert.Single(runs);
		string log;
		// FileShare.ReadWrite lets this read succeed even if the game still has the log open for
		// writing.
		using (var s = new System.IO.FileStream(runs[0], System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
			log = new System.IO.StreamReader(s).ReadToEnd();
		Assert.Contains("level1.txt", log);
		Assert.Contains("Passed? True", log);
	}

	[Fact]
	public void HudShowsMoneyLevelHealthProgressAndIndicators()
	{
		// In level5 the level name and money show as text, money with two decimals. Earth at 80
		// puts its bar's _Clip at 0.5.
		var play = PlayAt.Level("level5.txt");
		play.Type("wait 1");
		Assert.Equal("level5", Play.Get<TextMesh>("levelText").text);
		Assert.Equal("100.00", Play.Get<TextMesh>("moneyText").text);
		var earthBar = Play.Get<Renderer>("earfHealthBar");
		play.Type("set Earth EarthBehavior health 80\nset Player playerController health 20\nwait 0.02");
		Assert.Equal(0.5f, earthBar.material.GetFloat("_Clip"), 2);
		Assert.Contains("_Clip = 0.25", play.Type("show playerHealthBar"));
		Assert.InRange(Play.Get<Renderer>("levelProgressBar").material.GetFloat("_Clip"), 0.01f, 0.05f);
		Assert.False(Play.Get<Renderer>("mothershipIcon").enabled);
		// The mothership icon turns on by about 6 s in, with its health bar full. The time-up icon
		// turns on by 61 s.
		play.Type("set Earth EarthBehavior healthRegen 1000\nset Player playerController healthRegen 1000\nwait 5");
		Assert.True(Play.Get<Renderer>("mothershipIcon").enabled);
		Assert.Equal(1f, Play.Get<Renderer>("mothershipHealthBar").material.GetFloat("_Clip"));
		Assert.False(Play.Get<Renderer>("timeUpIcon").enabled);
		play.Type("wait 55");
		Assert.True(Play.Get<Renderer>("timeUpIcon").enabled);
	}

	[Fact]
	public void WeaponMarkersFollowTheEquippedWeapons()
	{
		var play = new Play("main");
		// Equipping the right black hole moves rightWeaponMarker to 0.18 in front of the button
		// along -z.
		play.Type(Play.ToLevel1Wave.Substring(0, Play.ToLevel1Wave.IndexOf("click startWave")) + "\nclick rightBlackhole\nwait 0.02");
		Vector3 at = Play.Find("rightBlackhole").transform.position + new Vector3(0, 0, -0.18f);
		Assert.True(Vector3.Distance(at, Play.Find("rightWeaponMarker").transform.position) < 1E-4f);
		Assert.Equal(playerController.shotTypes.blackHole, Play.Get<playerController>("Player").rightShotType);
	}

	[Fact]
	public void StylusPoseAndButtonsReachTheScriptsAndGrabPullsABody()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave + "\nwait 4");
		var stylus = (myStylus)Object.FindObjectOfType(typeof(myStylus));
		// move sets the stylus position and aim a point to face. Aiming from (1, 2, -39) at (1, 2,
		// 0) gives a forward of (0, 0, 1). The tip's up axis follows the aim, turning to +x after
		// the next aim.
		play.Type("move 1 2 -39\naim 1 2 0\npress 2\nwait 0.02");
		Assert.Equal(new Vector3(1, 2, -39), stylus.stylusPosition);
		Assert.Equal(Vector3.forward, stylus.stylusForward);
		Assert.True(stylus.buttons[2]);
		Transform tip = Play.Find("stylusTip").transform;
		Assert.True(Vector3.Distance(Vector3.forward, tip.up) < 1E-4f);
		play.Type("aim 2 2 -39\nwait 0.02");
		Assert.True(Vector3.Distance(Vector3.right, tip.up) < 1E-4f);
		// With shouldVibrate set, grabbing with button 0 starts vibration on ZSCore. The test
		// finds the grabbed body with its own raycast along the same line.
		play.Type("release 2\nset Stylus stylusGrab shouldVibrate true");
		Vector3 a = ((AsteroidBehavior)Object.FindObjectOfType(typeof(AsteroidBehavior))).transform.position;
		play.Type("aim " + a.x + " " + a.y + " " + a.z);
		Physics.Raycast(stylus.stylusPosition, (a - stylus.stylusPosition).normalized, out RaycastHit hit);
		Transform grabbed = hit.collider.transform;
		play.Type("press 0\nwait 0.02");
		Assert.True(((ZSCore)Object.FindObjectOfType(typeof(ZSCore))).stylusVibrating);
		// The aim point is moved sideways, at the same distance as the body; after 3 s the body is
		// within 3 units of that point.
		Vector3 aside = stylus.stylusPosition + Vector3.Distance(grabbed.position, stylus.stylusPosition) * Vector3.right;
		play.Type("aim " + aside.x + " " + aside.y + " " + aside.z + "\nwait 3");
		Assert.True(Vector3.Distance(grabbed.position, aside) < 3f);
	}

	[Fact]
	public void RepeatedFailsStepDownTheDifficultyTable()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave);
		var player = Play.Get<playerController>("Player");
		string again = Play.ToLevel1Wave.Substring(Play.ToLevel1Wave.IndexOf("click level1IntroContinue"));
		// Two hull failures give resistance 0.75, money rate 1 and a spawn modifier of 0.5 with no
		// regeneration. A third failure adds 0.005 regeneration.
		play.Type("set Player playerController health 0\nwait 5.3\n" + again + "\nset Player playerController health 0\nwait 5.3\n" + again);
		// two fails: resistance level 2, money rate 1, spawn modifier 0.5
		Assert.Equal(0.75f, player.damageResistance);
		Assert.Equal(1f, player.hullMoneyRate);
		Assert.Equal(0.5f, ((LevelLoader)Object.FindObjectOfType(typeof(LevelLoader))).spawnMod);
		Assert.Equal(0f, player.healthRegen);
		play.Type("set Player playerController health 0\nwait 5.3\n" + again);
		// three: regeneration level 1 and money keep level 1
		Assert.Equal(0.005f, player.healthRegen);
	}

	[Fact]
	public void EachSpawnerLineOfALevelFileMakesItsSpawner()
	{
		var play = new Play("main");
		// Four of the spawner lines carry all nine fields. The mothership line gives only x, y, z
		// and its startTime.
		System.IO.File.WriteAllText(System.IO.Path.Combine(play.DataPath, "levels", "level3.txt"), "20\nlevel4.txt\n"
			+ "asteroidSpawner,1,2,3,0.5,1.5,0,10,Earth\nscoutSpawner,4,5,6,2,3,1,11,Player\nbruteSpawner,7,8,9,3,4,2,12,Earth\n"
			+ "eliteSpawner,10,11,12,4,5,3,13,Player\nmothershipSpawner,13,14,15,6\n");
		PlayAt.Level("level3.txt", play);
		var a = (asteroidSpawner)Object.FindObjectOfType(typeof(asteroidSpawner));
		Assert.Equal(new Vector3(1, 2, 3), a.transform.position);
		Assert.Equal((0.5f, 1.5f, 0f, 10f, "Earth"), (a.minTime, a.maxTime, a.startTime, a.endTime, a.target));
		var s = (ScoutSpawner)Object.FindObjectOfType(typeof(ScoutSpawner));
		Assert.Equal(new Vector3(4, 5, 6), s.transform.position);
		Assert.Equal((2f, 3f, 1f, 11f, "Player"), (s.minTime, s.maxTime, s.startTime, s.endTime, s.target));
		var b = (BruteSpawner)Object.FindObjectOfType(typeof(BruteSpawner));
		Assert.Equal((3f, 4f, 2f, 12f, "Earth"), (b.minTime, b.maxTime, b.startTime, b.endTime, b.target));
		var e = (EliteSpawner)Object.FindObjectOfType(typeof(EliteSpawner));
		Assert.Equal((4f, 5f, 3f, 13f, "Player"), (e.minTime, e.maxTime, e.startTime, e.endTime, e.target));
		var m = (MothershipSpawner)Object.FindObjectOfType(typeof(MothershipSpawner));
		Assert.Equal(new Vector3(13, 14, 15), m.transform.position);
		Assert.Equal(6f, m.startTime);
	}
}
