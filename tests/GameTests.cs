/*
 * One test a game job, typed through the example's scenes as a user would.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void MainMenuStartsTheGameOrTheTutorialAndExits()
	{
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
		string text = play.Type(Play.ToLevel1Wave);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Play.Find("Level1Intro(Clone)"));
		text = play.Type("wait 31");
		Assert.Contains("text Output: Level Passed!", text);
		Assert.DoesNotContain("summaryText", text);
		text = play.Type("wait 4.1");
		Assert.Contains("text summaryText: Asteroids Killed:", text);
		Assert.Equal(0f, Time.timeScale);
		text = play.Type("click LevelSummaryContinue\nwait 0.2");
		Assert.Contains("text levelText: level2", text);
		Assert.NotNull(Play.Find("Level2Intro(Clone)"));
		Assert.NotNull(Play.Find("Saving(Clone)"));
	}

	[Fact]
	public void StartingALevelSavesAndTheOpenerLoadsIt()
	{
		var play = new Play("main");
		play.Type("wait 0.2\nclick openerContinue\nwait 0.2");
		string save = Path.Combine(play.DataPath, "save", "save.txt");
		Assert.Equal("level1.txt", File.ReadAllLines(save)[0]);

		string[] lines = File.ReadAllLines(save);
		lines[0] = "level3.txt"; lines[1] = "3"; lines[2] = "2"; lines[3] = "275"; lines[6] = "2"; lines[22] = "14";
		File.WriteAllLines(save, lines);
		play = new Play("main");
		File.Copy(save, Path.Combine(play.DataPath, "save", "save.txt"));
		string text = play.Type("wait 0.2\nclick loadGame\nwait 0.2");
		Assert.Contains("text levelText: level3", text);
		var player = Play.Get<playerController>("Player");
		Assert.Equal(playerController.shotTypes.blackHole, player.leftShotType);
		Assert.Equal(playerController.shotTypes.ball, player.rightShotType);
		Assert.Equal(275f, player.money);
		Assert.Equal(2f, player.laserCooldownLevel);
		Assert.NotNull(Play.Find("Level3Intro(Clone)"));
	}

	[Fact]
	public void WeaponShopEquipsAndUpgradesWithinMoneyAndCaps()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave.Substring(0, Play.ToLevel1Wave.IndexOf("click startWave")));
		var player = Play.Get<playerController>("Player");
		play.Type("click leftBounce");
		Assert.Equal(playerController.shotTypes.ball, player.leftShotType);
		Assert.NotNull(Play.Find("ballMenu(Clone)"));
		Assert.NotNull(Play.Find("LeftEquipped/sphereInfo"));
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
	}

	[Fact]
	public void PauseMenuPausesResumesAndTogglesFog()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave);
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
	}

	[Fact]
	public void StylusButtonsFireTheEquippedWeaponsWithCooldowns()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave);
		play.Type("aim 0 100 -40\npress 1\nwait 0.1");
		Assert.Single(Object.FindObjectsOfType(typeof(homingMissileBehavior)));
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
		string text = play.Type("set Earth EarthBehavior health 0\nwait 0.1");
		Assert.Contains("text Output: Level Failed...\\nEarth's Force Field was Destroyed!", text);
		text = play.Type("wait 5.1");
		Assert.Equal(160f, Play.Get<EarthBehavior>("Earth").health);
		Assert.Contains("text Output: \n", text);
	}
}
