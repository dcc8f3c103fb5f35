/*
 * Enemy waves, attacks and the mothership, typed through the example's main scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the enemy spawners, enemy shots and the mothership's stages through level files loaded by
/// PlayAt.Level.
/// </summary>
public class EnemyTests
{
	/// <summary>
	/// True when at least one live object of type T exists in the scene.
	/// </summary>
	static bool Any<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Length > 0; }

	[Fact]
	public void EachSpawnerLineSpawnsItsKindInItsWindowThenGoes()
	{
		// level4 places the scout spawner at (0, 20, 80), aimed at "Player" and ending at 40 s.
		// The loop polls in 0.5 s steps for at most 40 s, until a scout, a brute and an elite have
		// each been seen. A further 20 s later, no spawner of any of the three kinds remains.
		var play = PlayAt.Level("level4.txt");
		var scouts = (ScoutSpawner)Object.FindObjectOfType(typeof(ScoutSpawner));
		Assert.Equal(new Vector3(0, 20, 80), scouts.transform.position);
		Assert.Equal("Player", scouts.target);
		Assert.Equal(40f, scouts.endTime);
		bool scout = false, brute = false, elite = false;
		for (int i = 0; i < 80 && !(scout && brute && elite); i++)
		{
			play.Type("wait 0.5");
			scout |= Any<ScoutBehavior>();
			brute |= Any<BruteBehavior>();
			elite |= Any<EliteBehavior>();
		}
		Assert.True(scout && brute && elite);
		play.Type("wait 20");
		Assert.False(Any<ScoutSpawner>() || Any<BruteSpawner>() || Any<EliteSpawner>());
	}

	[Fact]
	public void EnemiesFireTheirShotsAndHurtWhatTheyHit()
	{
		var play = PlayAt.Level("level4.txt");
		var player = Play.Get<playerController>("Player");
		var earth = Play.Get<EarthBehavior>("Earth");
		bool laser = false, bomb = false, missile = false;
		int hullHits = 0;
		// The loop runs at most 90 half-second steps. It counts the steps in which the player's
		// health dropped, needs at least three of them, and needs Earth to be below its maximum.
		for (int i = 0; i < 90 && !(laser && bomb && missile && hullHits >= 3 && earth.health < earth.maxHealth); i++)
		{
			float health = player.health;
			play.Type("wait 0.5");
			laser |= Any<ScoutLaserBehavior>();
			bomb |= Any<BruteBombBehavior>();
			missile |= Any<EliteMissileBehavior>();
			if (player.health < health) hullHits++;
		}
		Assert.True(laser && bomb && missile);
		Assert.True(hullHits >= 3);
		Assert.True(earth.health < earth.maxHealth);
	}

	[Fact]
	public void MothershipComesAtItsTimeRunsItsStagesAndDies()
	{
		// In level5 the mothership clone exists by 5.2 s and fires a missile within about 10 s
		// after that.
		var play = PlayAt.Level("level5.txt");
		play.Type("wait 5.2");
		GameObject ship = Play.Find("Mothership(Clone)");
		Assert.NotNull(ship);
		bool fired = false;
		for (int i = 0; i < 20 && !fired; i++)
		{
			play.Type("wait 0.5");
			fired = Any<MothershipMissileBehavior>();
		}
		Assert.True(fired);
		// Dropping health to 1700 adds a ScoutSpawner under SpawnTarget. Dropping it to 1600
		// brings a death ray between 2.9 s and 3.1 s later.
		play.Type("set Mothership(Clone) DamageController health 1700\nwait 0.1");
		Assert.NotNull(Play.Find("SpawnTarget/ScoutSpawner(Clone)"));
		play.Type("set Mothership(Clone) DamageController health 1600\nwait 2.9");
		Assert.False(Any<deathRay>());
		play.Type("wait 0.2");
		Assert.True(Any<deathRay>());
		// Health 0 passes the level, destroys the ship and leaves its death script running. The
		// summary appears after 19 s but within the next 1.2 s.
		string text = play.Type("set Mothership(Clone) DamageController health 0\nwait 0.1");
		Assert.Contains("text Output: Level Passed!", text);
		Assert.True(ship == null);
		Assert.True(Any<mothershipDeathScript>());
		text = play.Type("wait 19");
		Assert.DoesNotContain("summaryText", text);
		Assert.Contains("text summaryText: ", play.Type("wait 1.2"));
	}

	[Fact]
	public void AMothershipThatRamsTheHullGoesDownAndPassesTheLevel()
	{
		var play = PlayAt.Level("level5.txt");
		play.Type("wait 5.2");
		GameObject ship = Play.Find("Mothership(Clone)");
		// Placed at z = -31 and moving at -50 along z, the ship hits the hull within one second.
		// That counts as a kill, and the level is passed.
		ship.transform.position = new Vector3(0, 0, -31);
		ship.rigidbody.velocity = new Vector3(0, 0, -50);
		Assert.Contains("text Output: Level Passed!", play.Type("wait 1"));
		Assert.True(ship == null);
		Assert.True(Any<mothershipDeathScript>());
	}
}
