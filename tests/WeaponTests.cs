/*
 * The player's weapons on stylus buttons 1 and 2, and FireWeapons in the samples scene.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// Counts every live object of type T in the scene, to see how many projectiles a press made.
	/// </summary>
	static int Count<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Length; }

	[Fact]
	public void LaserFiresOneExtraLaserPerShotLevel()
	{
		var play = new Play("main");
		play.Type(Play.ToLevel1Wave);
		// Shot level 2 gives the base laser plus one per level, 3 in all, from a single press and
		// release of button 2.
		Play.Get<playerController>("Player").laserShotLevel = 2;
		play.Type("aim 0 100 -40\npress 2\nwait 0.02\nrelease 2\nwait 0.1");
		Assert.Equal(3, Count<LaserBehavior>());
	}

	[Fact]
	public void BouncingBombAndBlackHoleFireFromTheirHands()
	{
		var play = new Play("main");
		// Clicking rightBounce and leftBlackhole before startWave equips them; buttons 1 and 2
		// then fire one bomb and one black hole, and both cooldown factors drop below 1.
		play.Type(Play.ToLevel1Wave.Replace("click startWave", "click rightBounce\nclick leftBlackhole\nclick startWave"));
		play.Type("aim 0 100 -40\npress 1\npress 2\nwait 0.02\nrelease 1\nrelease 2");
		Assert.Equal(1, Count<BouncingBombBehavior>());
		Assert.Equal(1, Count<blackHoleBehavior>());
		var player = Play.Get<playerController>("Player");
		Assert.True(player.leftCooldownFactor < 1 && player.rightCooldownFactor < 1);

		// a bomb on its last bounce that falls on Earth goes off once, where it is
		var bomb = (BouncingBombBehavior)Object.FindObjectOfType(typeof(BouncingBombBehavior));
		// The bomb is put on its last bounce, falling toward the Earth, with a still, unit-scale
		// asteroid beside its path; the asteroid's 1000 health lets it survive to show the damage.
		bomb.bounce = 1;
		bomb.transform.position = new Vector3(0, 20, -80);
		bomb.rigidbody.velocity = new Vector3(0, -50, 0);
		var asteroid = (AsteroidBehavior)Object.FindObjectOfType(typeof(AsteroidBehavior));
		asteroid.transform.position = new Vector3(1.6f, 6.2f, -80);
		asteroid.transform.localScale = Vector3.one;
		asteroid.rigidbody.velocity = Vector3.zero;
		var health = asteroid.GetComponent<DamageController>();
		health.health = 1000;
		play.Type("wait 0.5");
		// Half a second later the bomb is gone and the asteroid has lost between 4 and 12 health.
		Assert.True(bomb == null);
		Assert.InRange(1000 - health.health, 4f, 12f);
	}

	[Fact]
	public void BlackHoleDrawsInAndCrushesWhatComesNear()
	{
		var play = new Play("main");
		// The extra 5 s lets the wave bring in asteroids before one is chosen.
		play.Type(Play.ToLevel1Wave.Replace("click startWave", "click leftBlackhole\nclick startWave") + "\nwait 5");
		var asteroid = (AsteroidBehavior)Object.FindObjectOfType(typeof(AsteroidBehavior));
		var player = Play.Get<playerController>("Player");
		float money = player.money;
		Vector3 at = asteroid.transform.position;
		play.Type("aim " + at.x + " " + at.y + " " + at.z + "\npress 2\nwait 0.02\nrelease 2");
		// Waits in 0.1 s steps, at most 100 of them (10 s), until the targeted asteroid is
		// destroyed; its destruction must also raise the player's money.
		for (int i = 0; i < 100 && asteroid != null; i++) play.Type("wait 0.1");
		Assert.True(asteroid == null);
		Assert.True(player.money > money);
	}

	[Fact]
	public void FireWeaponsFiresOneProjectilePerPress()
	{
		var play = new Play("samples");
		// Holding button 1 for 0.1 s fires once; only a release and a new press fire a second
		// shot, and the clone's velocity is exactly (0, 0, 100).
		play.Type("aim 0 0 10\npress 1\nwait 0.1");
		Assert.Equal(1, Count<KillProjectile>());
		play.Type("release 1\nwait 0.04\npress 1\nwait 0.04");
		Assert.Equal(2, Count<KillProjectile>());
		Assert.Equal(new Vector3(0, 0, 100), Play.Find("SampleProjectile(Clone)").rigidbody.velocity);
	}
}
