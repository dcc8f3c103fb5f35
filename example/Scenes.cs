/*
 * The host's scenes, built in code with only the objects, names, tags, parents, colliders and
 * prefab fields that the scripts look up. Art and sound are blank placeholders.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds each scene directly from code, with one static method per scene name. Prefabs are
/// ordinary scene objects passed through Host.MarkPrefab, and they are wired into the fields of the
/// components that spawn them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every call builds a new one-element array around a fresh mono clip of 4410 samples at 44100
	/// Hz, which is 0.1 s of audio. Chained assignments that take one call's result share that
	/// array.
	/// </summary>
	static AudioClip[] Clips() { return new[] { AudioClip.Create("blank", 4410, 1, 44100, false) }; }
	/// <summary>
	/// Every call makes a new material from the shader found by the given name.
	/// </summary>
	static Material Mat(string name) { return new Material(Shader.Find(name)); }

	/// <summary>
	/// The tag is set first, then the parent is set with worldPositionStays false, and only then
	/// the local position. So pos is relative to the parent when one is given, and a world position
	/// otherwise.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, Vector3 pos = default(Vector3), string tag = null, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		return go;
	}
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	/// <summary>
	/// Host.MarkPrefab decides what marking means. This wrapper only forwards to it and returns its
	/// result.
	/// </summary>
	static GameObject Prefab(GameObject go) { return Host.MarkPrefab(go); }
	/// <summary>
	/// Always adds a sphere collider and a MeshRenderer. A Rigidbody is added unless rigid is
	/// false, so lasers, Earth and non-physical shots go without one.
	/// </summary>
	static GameObject Body(GameObject go, float radius, bool trigger = false, bool rigid = true)
	{
		var c = Add<SphereCollider>(go);
		c.radius = radius;
		c.isTrigger = trigger;
		if (rigid) Add<Rigidbody>(go);
		Add<MeshRenderer>(go);
		return go;
	}

	/// <summary>An enemy or enemy shot: tag "destroyable", a rigid body and its health.</summary>
	static GameObject Enemy(string name, Type behaviour, float radius, float health = 2f)
	{
		// Places the object at the origin with no parent and adds DamageController and the given
		// behaviour. It keeps Body's default rigid body.
		GameObject go = Body(Obj(name, null, Vector3.zero, "destroyable", typeof(DamageController), behaviour), radius);
		// If health is not given it is 2, as for BruteBomb, EliteMissile and MothershipMissile.
		go.GetComponent<DamageController>().health = health;
		return go;
	}

	/// <summary>A button: tag "button", a small sphere collider, laid on the panel's XZ plane.</summary>
	static GameObject Button(Transform panel, string name, float x, float z)
	{
		// The y offset is 0, so buttons lie in the parent's local XZ plane. Callers use x for
		// columns and z for rows.
		GameObject b = Obj(name, panel, new Vector3(x, 0, z), "button", typeof(MeshRenderer));
		Add<SphereCollider>(b).radius = 0.2f;
		return b;
	}
	/// <summary>A menu or hint panel whose buttons sit in a row; scaled with the battlement.</summary>
	static GameObject Panel(string name, string tag, float z, params string[] buttons)
	{
		// Panels sit at the world origin unparented and carry menuScaler.
		GameObject p = Obj(name, null, Vector3.zero, tag, typeof(MeshRenderer), typeof(menuScaler));
		p.transform.localScale = Vector3.one * 0.07f;
		// Centres the row on x = 0 with 0.6 spacing, using float division. For 3 buttons: i = 0,
		// 1, 2 gives (i − 1) × 0.6 = −0.6, 0, 0.6. For 5 buttons the row runs from −1.2 to 1.2,
		// and a single button sits at 0.
		for (int i = 0; i < buttons.Length; i++) Button(p.transform, buttons[i], (i - (buttons.Length - 1) / 2f) * 0.6f, z);
		return Prefab(p);
	}
	/// <summary>
	/// An info panel is one button at z = −3 and is tagged "info" unless another tag is passed.
	/// </summary>
	static GameObject Info(string name, string okButton, string tag = "info") { return Panel(name, tag, -3f, okButton); }

	/// <summary>
	/// Session hands this method to Host.SceneLoader. Any name other than the four listed throws an
	/// ArgumentException.
	/// </summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "menu": Menu(); break;
			// "main" and "tutorial" build the same scene and differ only in the level file given
			// to the LevelLoader.
			case "main": Game("opening.txt"); break;
			case "tutorial": Game("demo.txt"); break;
			case "samples": Samples(); break;
			default: throw new ArgumentException("no scene named " + scene);
		}
	}

	/// <summary>The display, its camera and the stylus, at the battlement's place.</summary>
	static GameObject Rig(Vector3 at, float stylusAhead = 0f)
	{
		// The camera is tagged MainCamera and stands at the battlement's place.
		GameObject cam = Obj("Main Camera", null, at, "MainCamera", typeof(Camera));
		ZSCore core = Add<ZSCore>(Obj("ZSCore"));
		core.m_currentCamera = cam;
		// This primary tracker pose is what Session.Start reads back as the stylus's first
		// position. With stylusAhead 2 and at (0,0,−40) the stylus starts at (0,0,−38), with no
		// rotation.
		core.SetTrackerTargetWorldPose(ZSCore.TrackerTargetType.Primary, Matrix4x4.TRS(at + Vector3.forward * stylusAhead, Quaternion.identity, Vector3.one));
		// The stylus object stays at the origin. Only the tracker pose above places the stylus.
		GameObject stylus = Obj("Stylus", null, Vector3.zero, null, typeof(myStylus));
		// The reticle is a child of the camera, 0.3 ahead of it.
		Obj("Reticle", cam.transform, new Vector3(0, 0, 0.3f), null, typeof(MeshRenderer), typeof(ReticleController));
		return stylus;
	}

	static void Menu()
	{
		// The camera stands at z −40. The menu at z −39.75 is 0.25 in front of it.
		Rig(new Vector3(0, 0, -40));
		GameObject menu = Obj("mainMenu", null, new Vector3(0, 0, -39.75f), null, typeof(MeshRenderer));
		// Euler(90,180,0) turns local +z to world down and local +x to world −x. The panel's XZ
		// button column thus becomes a vertical column, with the most negative z (mainStart) at
		// the top.
		menu.transform.rotation = Quaternion.Euler(90, 180, 0);
		menu.transform.localScale = Vector3.one * 0.07f;
		string[] buttons = { "mainStart", "mainTut", "mainCredits", "mainExit" };
		// The z offsets are −1.2, −0.4, 0.4 and 1.2. At scale 0.07 these become ±0.084 and ±0.028
		// in world units.
		for (int i = 0; i < buttons.Length; i++) Button(menu.transform, buttons[i], 0, (i - 1.5f) * 0.8f);
		// Unlike the game scene, this buttonHandler gets none of its fields set.
		Add<buttonHandler>(Obj("menuHandler"));
	}

	static void Game(string levelFile)
	{
		Vector3 battlementAt = new Vector3(0, 0, -40);
		// The stylus starts 2 ahead of the battlement, at (0,0,−38).
		GameObject stylus = Rig(battlementAt, 2f);
		var grab = Add<stylusGrab>(stylus);
		Add<LineRenderer>(stylus);
		// stylus and its child stylusSpin each carry a LineRenderer.
		Add<LineRenderer>(Obj("stylusSpin", stylus.transform));
		// The tip and point markers start at the battlement's place, not at the stylus.
		grab.stylusTip = Obj("stylusTip", null, battlementAt, null, typeof(MeshRenderer));
		grab.stylusPoint = Obj("stylusPoint", null, battlementAt, null, typeof(MeshRenderer));

		// The Output text is tagged "Output" and sits 0.1 above and 0.3 ahead of the battlement.
		GameObject output = Obj("Output", null, battlementAt + new Vector3(0, 0.1f, 0.3f), "Output", typeof(TextMesh));

		// Earth behind the battlement, and the flight targets
		GameObject earth = Body(Obj("Earth", null, new Vector3(0, -5, -80), "earf", typeof(EarthBehavior), typeof(textureScroll)), 0.5f, rigid: false);
		// The collider radius of 0.5 is scaled by 20, so Earth's sphere reaches 10 around
		// (0,−5,−80).
		earth.transform.localScale = Vector3.one * 20f;
		earth.GetComponent<textureScroll>().textures = new[] { "_MainTex" };
		// textureScroll shifts _MainTex by 0.001 along x only.
		earth.GetComponent<textureScroll>().scrollFactor = new Vector2(0.001f, 0);
		// The clouds are a child of Earth, so they follow its scale and add their own constant
		// spin of 0.05 about y.
		Obj("clouds", earth.transform, Vector3.zero, null, typeof(MeshRenderer), typeof(constRotate)).GetComponent<constRotate>().angs = new Vector3(0, 0.05f, 0);
		// These four empty objects carry only a tag and a position, which other scripts look up.
		Obj("EarthFlightCenter", null, new Vector3(15, 5, -62), "EarthFlightCenter");
		Obj("PlayerFlightCenter", null, new Vector3(0, 0, -22), "PlayerFlightCenter");
		Obj("MothershipPlayerCenter", null, new Vector3(0, 12, -5), "MothershipPlayerCenter");
		Obj("MothershipEarthCenter", null, new Vector3(30, 12, -60), "MothershipEarthCenter");

		// the battlement: the player, whose hull holds the point enemies aim at, and its HUD; the
		// stylus starts in front of the hull, and casts pass over the hull to the menus inside it
		GameObject battlement = Obj("Battlement", null, battlementAt);
		// Player sits at the battlement's origin, so the player and the battlement share one
		// place.
		GameObject playerObj = Obj("Player", battlement.transform, Vector3.zero, "Player", typeof(playerController));
		playerObj.layer = Physics.IgnoreRaycastLayer;
		Add<SphereCollider>(playerObj);
		playerController player = playerObj.GetComponent<playerController>();
		// The HUD is 0.1 below and 0.3 ahead of the player. Its bars' local positions are then
		// scaled by 0.16 × 0.09.
		GameObject hud = Obj("HUD", playerObj.transform, new Vector3(0, -0.1f, 0.3f));
		hud.transform.localScale = new Vector3(0.16f, 0.09f, 0.1f);
		GameObject panel = Obj("hudPanel", hud.transform);
		Obj("earfHealthBar", panel.transform, new Vector3(-0.8f, 0.4f, 0), null, typeof(MeshRenderer), typeof(earthHealthBarController));
		// The health bar keeps playerBarController's default bar value. The two cooldown bars
		// below set it to "left" and "right".
		Obj("playerHealthBar", panel.transform, new Vector3(0.8f, 0.4f, 0), null, typeof(MeshRenderer), typeof(playerBarController));
		Obj("levelProgressBar", panel.transform, new Vector3(0, 0.45f, 0), null, typeof(MeshRenderer), typeof(levelProgressBar));
		Obj("leftCooldownBar", panel.transform, new Vector3(-0.8f, -0.4f, 0), null, typeof(MeshRenderer), typeof(playerBarController)).GetComponent<playerBarController>().bar = "left";
		Obj("rightCooldownBar", panel.transform, new Vector3(0.8f, -0.4f, 0), null, typeof(MeshRenderer), typeof(playerBarController)).GetComponent<playerBarController>().bar = "right";
		// showOnMothership is on the mothership bar and icon, and showOnLevelTimeUp on the time-up
		// icon.
		Obj("mothershipHealthBar", panel.transform, new Vector3(0, 0.35f, 0), null, typeof(MeshRenderer), typeof(mothershipHealthbar), typeof(showOnMothership));
		Obj("mothershipIcon", panel.transform, new Vector3(-0.1f, 0.35f, 0), null, typeof(MeshRenderer), typeof(showOnMothership), typeof(hudIconScaleFix));
		Obj("timeUpIcon", panel.transform, new Vector3(0.1f, 0.45f, 0), null, typeof(MeshRenderer), typeof(showOnLevelTimeUp), typeof(hudIconScaleFix));
		// Of the HUD texts, only moneyText carries a tag, "hudTextTag".
		Obj("moneyText", panel.transform, new Vector3(0.5f, 0.4f, 0), "hudTextTag", typeof(TextMesh), typeof(hudTextControl));
		Obj("levelText", panel.transform, new Vector3(-0.5f, 0.4f, 0), null, typeof(TextMesh), typeof(hudLevelText));
		Obj("hudMoneyIcon", panel.transform, new Vector3(0.4f, 0.4f, 0), null, typeof(MeshRenderer), typeof(hudIconScaleFix));

		// player shots
		// a laser moves itself and casts ahead: no rigid body, and out of the other lasers' casts
		GameObject laser = Prefab(Body(Obj("Laser", null, Vector3.zero, "Projectile", typeof(LaserBehavior)), 0.5f, trigger: true, rigid: false));
		laser.layer = Physics.IgnoreRaycastLayer;
		laser.GetComponent<LaserBehavior>().sounds = Clips();
		// The missile and the bouncing bomb keep their rigid bodies, unlike the laser.
		GameObject missile = Prefab(Body(Obj("HomingMissile", null, Vector3.zero, "Projectile", typeof(homingMissileBehavior)), 0.5f));
		// The black hole is a trigger of radius 1 and is kept rigid.
		GameObject hole = Body(Obj("BlackHole", null, Vector3.zero, "Projectile", typeof(blackHoleBehavior)), 1f, trigger: true);
		// Being kinematic, it is not moved by forces or collisions.
		hole.rigidbody.isKinematic = true;
		hole.GetComponent<blackHoleBehavior>().suckSounds = Clips();
		hole.GetComponent<blackHoleBehavior>().hitSounds = Clips();
		// The radius display is a child of the hole, so it becomes part of the prefab marked
		// below.
		Obj("blackHoleRadius", hole.transform, Vector3.zero, null, typeof(MeshRenderer), typeof(blackholeScaleToLevel));
		// Marking happens after the children and sound fields are in place.
		Prefab(hole);
		GameObject ball = Prefab(Body(Obj("BouncingBomb", null, Vector3.zero, "Projectile", typeof(BouncingBombBehavior)), 0.5f));
		ball.GetComponent<BouncingBombBehavior>().sounds = Clips();
		player.laserProjectile = laser;
		player.missileProjectile = missile;
		player.blackHoleProjectile = hole;
		player.bouncyBombProjectile = ball;
		// A single Clips() call, so all five sound fields share one array.
		player.laserSounds = player.missileSounds = player.ballSounds = player.blackholeSounds = player.hitSounds = Clips();

		// effects
		GameObject soundThing = Prefab(Obj("soundThing", null, Vector3.zero, "effects", typeof(AudioSource)));
		// Tagged "effects" like the other effect objects. It holds a light, particle sparks and a
		// camera-facing flare.
		GameObject asplode = Obj("Explosion", null, Vector3.zero, "effects", typeof(MeshRenderer), typeof(Light), typeof(explosionScript));
		Obj("sparks", asplode.transform, Vector3.zero, null, typeof(ParticleSystem));
		Obj("flare", asplode.transform, Vector3.zero, null, typeof(MeshRenderer), typeof(faceCamera));
		asplode.GetComponent<explosionScript>().sounds = Clips();
		// The explosion and the factory both refer to the same soundThing prefab.
		asplode.GetComponent<explosionScript>().soundThing = soundThing;
		GameObject asteroidAsplode = Obj("AsteroidExplosion", null, Vector3.zero, "effects", typeof(MeshFilter), typeof(MeshRenderer), typeof(asteroidExplodeScript));
		asteroidAsplode.GetComponent<asteroidExplodeScript>().sounds = Clips();
		GameObject deathFx = Obj("MothershipDeath", null, Vector3.zero, "effects", typeof(MeshRenderer), typeof(mothershipDeathScript));
		// effectsFactory gathers every effect prefab in one object.
		var fx = Add<effectsFactory>(Obj("effectsFactory"));
		fx.asplode = Prefab(asplode);
		fx.laserImpact = Prefab(Obj("LaserImpact", null, Vector3.zero, "effects", typeof(MeshRenderer), typeof(laserImpact)));
		fx.soundThing = soundThing;
		fx.asteroidAsplode = Prefab(asteroidAsplode);
		// The asteroid shader is looked up by name, the same way Mat does.
		fx.asteroidShader = Shader.Find("asteroidExplode");
		fx.mothershipDeath = Prefab(deathFx);

		// enemies and their shots
		GameObject[] asteroids = new GameObject[3];
		// Builds three asteroid sizes. Asteroid i has scale 1.5 + i (1.5, 2.5, 3.5) and health 2 +
		// i (2, 3, 4), each with its own named mesh.
		for (int i = 0; i < asteroids.Length; i++)
		{
			GameObject a = Body(Obj("Asteroid" + i, null, Vector3.zero, "destroyable", typeof(MeshFilter), typeof(DamageController), typeof(AsteroidBehavior)), 0.5f);
			a.transform.localScale = Vector3.one * (1.5f + i);
			a.GetComponent<MeshFilter>().mesh = new Mesh { name = "asteroid" + i };
			a.GetComponent<DamageController>().health = 2f + i;
			a.GetComponent<AsteroidBehavior>().sounds = Clips();
			asteroids[i] = Prefab(a);
		}
		// The scout laser has no tag, so it is not "destroyable" or "Projectile". It carries
		// KillProjectile and a 0.3 rigid sphere.
		GameObject scoutLaser = Body(Obj("ScoutLaser", null, Vector3.zero, null, typeof(ScoutLaserBehavior), typeof(KillProjectile)), 0.3f);
		scoutLaser.GetComponent<ScoutLaserBehavior>().sounds = Clips();
		// Scout has radius 1 and health 4.
		GameObject scout = Enemy("Scout", typeof(ScoutBehavior), 1f, 4f);
		scout.GetComponent<ScoutBehavior>().laser = Prefab(scoutLaser);
		scout.GetComponent<ScoutBehavior>().sounds = Clips();
		// BruteBomb has radius 0.6 and the default health of 2. It is marked as a prefab when
		// given to the brute, and the mothership also gets it.
		GameObject bomb = Enemy("BruteBomb", typeof(BruteBombBehavior), 0.6f);
		// Brute has radius 1.5 and health 10. Elite, below, has 1.2 and 8.
		GameObject brute = Enemy("Brute", typeof(BruteBehavior), 1.5f, 10f);
		brute.GetComponent<BruteBehavior>().bomb = Prefab(bomb);
		brute.GetComponent<BruteBehavior>().sounds = Clips();
		GameObject eliteMissile = Enemy("EliteMissile", typeof(EliteMissileBehavior), 0.5f);
		GameObject elite = Enemy("Elite", typeof(EliteBehavior), 1.2f, 8f);
		elite.GetComponent<EliteBehavior>().missile = Prefab(eliteMissile);
		elite.GetComponent<EliteBehavior>().fireSound = Clips()[0];

		// spawners
		GameObject asteroidSpawnerPrefab = Prefab(Obj("AsteroidSpawner", null, Vector3.zero, "spawner", typeof(asteroidSpawner)));
		// The asteroid spawner gets all three asteroid prefabs.
		asteroidSpawnerPrefab.GetComponent<asteroidSpawner>().asteroids = asteroids;
		GameObject scoutSpawner = Prefab(Obj("ScoutSpawner", null, Vector3.zero, "spawner", typeof(ScoutSpawner)));
		// Each spawner holds the prefab of the enemy it spawns. The level loader and the
		// mothership share these spawner prefabs.
		scoutSpawner.GetComponent<ScoutSpawner>().scout = Prefab(scout);
		GameObject bruteSpawner = Prefab(Obj("BruteSpawner", null, Vector3.zero, "spawner", typeof(BruteSpawner)));
		bruteSpawner.GetComponent<BruteSpawner>().brute = Prefab(brute);
		GameObject eliteSpawner = Prefab(Obj("EliteSpawner", null, Vector3.zero, "spawner", typeof(EliteSpawner)));
		eliteSpawner.GetComponent<EliteSpawner>().elite = Prefab(elite);

		// the mothership
		GameObject orbit = Obj("deathRayOrbit", null, Vector3.zero, null, typeof(TrailRenderer));
		// The orbit has a small 0.2 sphere collider but no rigid body. It trails through its
		// TrailRenderer.
		Add<SphereCollider>(orbit).radius = 0.2f;
		// DeathRay has radius 1 and health 6.
		GameObject ray = Enemy("DeathRay", typeof(deathRay), 1f, 6f);
		ray.GetComponent<deathRay>().orbit = Prefab(orbit);
		ray.GetComponent<deathRay>().sounds = Clips();
		GameObject mothershipMissile = Enemy("MothershipMissile", typeof(MothershipMissileBehavior), 0.6f);
		// The mothership has radius 8 and health 2000. Its mass of 5000 is set on the rigid body
		// from Body.
		GameObject ship = Enemy("Mothership", typeof(MothershipBehavior), 8f, 2000f);
		ship.rigidbody.mass = 5000f;
		var ms = ship.GetComponent<MothershipBehavior>();
		// One array is shared by four sound fields. The next line gives one clip to two more.
		ms.enemySpawnSounds = ms.missileSounds = ms.bombSounds = ms.deathrayFireSounds = Clips();
		ms.deathrayChargeSound = ms.changeStateSound = Clips()[0];
		ms.missile = Prefab(mothershipMissile);
		// The same bomb object already marked for the brute.
		ms.bomb = bomb;
		ms.ScoutSpawner = scoutSpawner;
		ms.BruteSpawner = bruteSpawner;
		ms.EliteSpawner = eliteSpawner;
		ms.deathrayProjectile = Prefab(ray);
		// These children move with the ship. The charge effect is at z −12, the tagged spawn
		// target at −14, and the missile and bomb spawns at ±4 sideways, −9 deep.
		ms.deathrayCharge = Obj("deathrayCharge", ship.transform, new Vector3(0, 0, -12), null, typeof(ParticleSystem));
		Obj("SpawnTarget", ship.transform, new Vector3(0, 0, -14), "SpawnTarget");
		Obj("MissileSpawn", ship.transform, new Vector3(4, 0, -9), "MissileSpawn");
		Obj("BombSpawn", ship.transform, new Vector3(-4, 0, -9), "BombSpawn");
		GameObject mothershipSpawner = Prefab(Obj("MothershipSpawner", null, Vector3.zero, "spawner", typeof(MothershipSpawner)));
		mothershipSpawner.GetComponent<MothershipSpawner>().mothership = Prefab(ship);

		// menus, hints and summaries
		GameObject summary = Panel("LevelSummary", "levelSummary", -3f, "LevelSummaryContinue");
		// The text is added as a child of the object returned by Panel. The game summary gets the
		// same.
		Obj("summaryText", summary.transform, Vector3.zero, null, typeof(TextMesh));
		player.levelSummary = summary;
		GameObject gameSummary = Panel("GameSummary", "gameSummary", -3f, "GameSummaryContinue");
		Obj("summaryText", gameSummary.transform, Vector3.zero, null, typeof(TextMesh));
		player.gameSummary = gameSummary;
		// A five-button row at z 0, so its buttons are at x −1.2, −0.6, 0, 0.6 and 1.2.
		GameObject pause = Panel("PauseMenu", "pauseMenu", 0f, "pauseResume", "pauseRestart", "pauseControls", "pauseOptions", "pauseQuit");
		player.pauseMenu = pause;

		var bh = Add<buttonHandler>(Obj("menuHandler"));
		bh.clickSound = Clips()[0];
		// The four weapon text materials are built from shaders named after them.
		bh.laserText = Mat("laserText");
		bh.missileText = Mat("missileText");
		bh.sphereText = Mat("sphereText");
		bh.blackholeText = Mat("blackholeText");
		bh.pause = pause;
		// The options panel is a three-button row at z 1, tagged "options".
		bh.options = Panel("OptionsMenu", "options", 1f, "optionsFog", "optionsCutoff", "optionsBack");
		bh.check = Prefab(Obj("check", null, Vector3.zero, null, typeof(MeshRenderer)));
		bh.arrow = Prefab(Obj("arrow", null, Vector3.zero, "arrow", typeof(MeshRenderer)));
		bh.weaponMenuInfo = Info("weaponMenuInfo", "weaponInfoOk");
		bh.equipWeaponsInfo1 = Info("equipWeaponsInfo1", "equipInfo1Ok");
		// Three of the hint panels carry the tag "specialinfo" instead of "info".
		bh.equipWeaponsInfo2 = Info("equipWeaponsInfo2", "equipInfo2Ok", "specialinfo");
		bh.upgradeInfo1 = Info("upgradeInfo1", "upgradeInfo1Ok");
		bh.upgradeInfo2 = Info("upgradeInfo2", "upgradeInfo2Ok", "specialinfo");
		bh.upgradeInfo3 = Info("upgradeInfo3", "upgradeInfo3Ok", "specialinfo");
		bh.hudInfo = Info("hudInfo", "hudInfoOk");
		bh.hudInfo2 = Info("hudInfo2", "hudInfo2Ok");
		bh.hudInfo3 = Info("hudInfo3", "hudInfo3Ok");
		bh.controlsInfo = Info("controlsInfo", "controlsInfoOk");
		bh.controlsInfo2 = Info("controlsInfo2", "controlsInfo2Ok");
		// Every weapon-detail panel from here on names its button InfoOk, so that name alone does
		// not single one out.
		bh.cooldownInfo = Info("cooldownInfoPanel", "InfoOk");
		bh.damageInfo = Info("damageInfoPanel", "InfoOk");
		bh.multishotInfo = Info("multishotInfoPanel", "InfoOk");
		bh.speedInfo = Info("speedInfoPanel", "InfoOk");
		bh.homingAbilityInfo = Info("homingAbilityInfoPanel", "InfoOk");
		bh.explosionRadiusInfo = Info("explosionRadiusInfoPanel", "InfoOk");
		bh.maxBounceInfo = Info("maxBounceInfoPanel", "InfoOk");
		bh.radiusInfo = Info("radiusInfoPanel", "InfoOk");
		bh.moneySalvagedInfo = Info("moneySalvagedInfoPanel", "InfoOk");
		bh.homingRadiusInfo = Info("homingRadiusInfoPanel", "InfoOk");
		bh.blackholeInfo = Info("blackholeInfoPanel", "InfoOk");
		bh.sphereInfo = Info("sphereInfoPanel", "InfoOk");
		bh.laserInfo = Info("laserInfoPanel", "InfoOk");
		bh.missileInfo = Info("missileInfoPanel", "InfoOk");
		// The credits carry scrollCredits and a Rigidbody, the only non-enemy panel with one.
		GameObject credits = Obj("Credits", null, Vector3.zero, "credits", typeof(MeshRenderer), typeof(scrollCredits));
		Add<Rigidbody>(credits);
		bh.credits = Prefab(credits);
		// The credits menu has a single gameRestart button.
		bh.creditsMenu = Panel("CreditsMenu", "creditsMenu", -3f, "gameRestart");
		// Each sub-menu row pairs an info button with the name of the upgrade level that its plus
		// and minus buttons change.
		bh.laserMenu = SubMenu("laserMenu", new[] { "cooldownInfo", "damageInfo", "speedInfo", "shotInfo" },
			new[] { "laserCooldownLevel", "laserDamageLevel", "laserSpeedLevel", "laserShotLevel" });
		bh.missileMenu = SubMenu("missileMenu", new[] { "cooldownInfo", "damageInfo", "homingAbilityInfo", "explosionRadiusInfo" },
			new[] { "missileCooldownLevel", "missileDamageLevel", "missileHomingLevel", "missileAreaLevel" });
		bh.ballMenu = SubMenu("ballMenu", new[] { "cooldownInfo", "maxBounceInfo", "explosionRadiusInfo", "homingRadiusInfo" },
			new[] { "ballCooldownLevel", "ballBounceLevel", "ballExplosionLevel", "ballHomingLevel" });
		bh.blackholeMenu = SubMenu("blackholeMenu", new[] { "cooldownInfo", "radiusInfo", "speedInfo", "moneySalvagedInfo" },
			new[] { "blackHoleCooldownLevel", "blackHoleRadiusLevel", "blackHoleSpeedLevel", "blackHoleMoneyLevel" });

		// the level loader with its spawners, intros and the weapon menu
		var lev = Add<LevelLoader>(Obj("LevelLoader"));
		// The file name decides which level script the shared game scene runs.
		lev.levelFile = levelFile;
		lev.AsteroidSpawner = asteroidSpawnerPrefab;
		lev.ScoutSpawner = scoutSpawner;
		lev.BruteSpawner = bruteSpawner;
		lev.EliteSpawner = eliteSpawner;
		lev.MothershipSpawner = mothershipSpawner;
		// The "Saving" text prefab holds a TextMesh and the saving script.
		lev.saving = Prefab(Obj("Saving", null, Vector3.zero, null, typeof(TextMesh), typeof(saving)));
		lev.weaponMenu = WeaponMenu();
		// The instructions panel has help text, a second controls page and a HUD image as extra
		// children beside its continue button.
		GameObject help = Panel("Instructions", "helpMenuQuick", -3f, "helpContinue");
		Obj("helpText", help.transform, Vector3.zero, null, typeof(TextMesh));
		Obj("controlsPage2", help.transform, Vector3.zero, null, typeof(MeshRenderer));
		Obj("hudImage", help.transform, Vector3.zero, null, typeof(MeshRenderer));
		lev.instructions = help;
		// The opener has two buttons, placed at x −0.3 and 0.3.
		lev.opener = Panel("Opener", "intro", -3f, "openerContinue", "loadGame");
		lev.levelIntroBlerb = Prefab(Obj("LevelIntroBlerb", null, Vector3.zero, null, typeof(MeshRenderer), typeof(KillProjectile)));
		// Only the level 1 intro has its own button name. Levels 2 to 5 all use introContinue.
		lev.level1 = Panel("Level1Intro", "intro", -3f, "level1IntroContinue");
		lev.level2 = Panel("Level2Intro", "intro", -3f, "introContinue");
		lev.level3 = Panel("Level3Intro", "intro", -3f, "introContinue");
		lev.level4 = Panel("Level4Intro", "intro", -3f, "introContinue");
		lev.level5 = Panel("Level5Intro", "intro", -3f, "introContinue");
	}

	/// <summary>A weapon's upgrade sub-menu: per row an info button and a plus and minus button.</summary>
	static GameObject SubMenu(string name, string[] infos, string[] levels)
	{
		GameObject m = Obj(name, null, Vector3.zero, null, typeof(MeshRenderer));
		m.transform.localScale = Vector3.one * 0.07f;
		// moneyIcons sits at z −2.5, before the first row.
		Obj("moneyIcons", m.transform, new Vector3(0, 0, -2.5f), null, typeof(MeshRenderer));
		for (int i = 0; i < infos.Length; i++)
		{
			// Rows step by 0.8 around the centre. The four rows given are at −1.2, −0.4, 0.4 and
			// 1.2.
			float z = (i - 1.5f) * 0.8f;
			// The info button takes the left column, at x −1.2.
			Button(m.transform, infos[i], -1.2f, z);
			// The row object takes the level's name and holds that row's plus and minus buttons.
			GameObject row = Obj(levels[i], m.transform, new Vector3(0, 0, z));
			upgradePlus plus = Add<upgradePlus>(Button(row.transform, "upgradePlus", 0f, 0f));
			// Minus is 0.8 to the right of plus, in the row's local x.
			upgradeMinus minus = Add<upgradeMinus>(Button(row.transform, "upgradeMinus", 0.8f, 0f));
			// Both buttons of a row work on the same level variable.
			plus.varName = minus.varName = levels[i];
			// The cost grows by row: 25 × (i + 2) gives 50, 75, 100 and 125.
			plus.cost = minus.cost = 25f * (i + 2);
		}
		return Prefab(m);
	}

	static GameObject WeaponMenu()
	{
		// Tagged "weaponMenu", with weaponMenuScaler and shopMenuInit.
		GameObject m = Obj("WeaponMenu", null, Vector3.zero, "weaponMenu", typeof(MeshRenderer), typeof(weaponMenuScaler), typeof(shopMenuInit));
		// x is scaled twice as much as y and z, which widens the two columns.
		m.transform.localScale = new Vector3(0.14f, 0.07f, 0.07f);
		string[] kinds = { "Laser", "Missile", "Bounce", "Blackhole" };
		for (int i = 0; i < kinds.Length; i++)
		{
			// "left…" buttons sit at x +4.5 and "right…" at −4.5, in the same rows as the
			// sub-menus.
			Button(m.transform, "left" + kinds[i], 4.5f, (i - 1.5f) * 0.8f);
			Button(m.transform, "right" + kinds[i], -4.5f, (i - 1.5f) * 0.8f);
		}
		Obj("leftSeparator", m.transform, new Vector3(3, 0, 0));
		Obj("rightSeparator", m.transform, new Vector3(-3, 0, 0));
		Obj("centerSeparator", m.transform, Vector3.zero);
		// Each equipped slot holds a button named weaponInfo, so the two differ only by parent.
		GameObject left = Obj("LeftEquipped", m.transform, new Vector3(4.5f, 0, -2.6f), null, typeof(MeshRenderer));
		Button(left.transform, "weaponInfo", 0, 0);
		GameObject right = Obj("RightEquipped", m.transform, new Vector3(-4.5f, 0, -2.6f), null, typeof(MeshRenderer));
		Button(right.transform, "weaponInfo", 0, 0);
		Obj("LeftMenuTitle", m.transform, new Vector3(1.5f, 0, -3.2f), null, typeof(MeshRenderer));
		Obj("RightMenuTitle", m.transform, new Vector3(-1.5f, 0, -3.2f), null, typeof(MeshRenderer));
		Obj("moneyIcon", m.transform, new Vector3(0, 0, -3.2f), null, typeof(MeshRenderer));
		Obj("leftWeaponMarker", m.transform, Vector3.zero, null, typeof(MeshRenderer), typeof(leftWeaponSelect));
		Obj("rightWeaponMarker", m.transform, Vector3.zero, null, typeof(MeshRenderer), typeof(rightWeaponSelect));
		// startWave and help sit 3.2 along z, at x 0 and 1.
		Button(m.transform, "startWave", 0, 3.2f);
		Button(m.transform, "help", 1f, 3.2f);
		return Prefab(m);
	}

	/// <summary>A UI control in the scene: a proxy of the given type and size, a metre from the stylus.</summary>
	static ZSUFrameworkControlProxy Proxy(string name, Vector3 at, string type, Vector3 size, bool pointable = true)
	{
		GameObject go = Obj(name, null, at);
		// A scale of 0.001 turns the pixel-like size into metres. A size of 100 × 50 gives a 0.1 ×
		// 0.05 collider.
		go.transform.localScale = Vector3.one * 0.001f;
		// Without a collider, as for the tooltip, the proxy cannot be hit by a ray.
		if (pointable) Add<BoxCollider>(go).size = size;
		var proxy = Add<ZSUFrameworkControlProxy>(go);
		proxy.FrameworkControlType = type;
		proxy.Size = size;
		return proxy;
	}

	/// <summary>A titled slider dialog, a metre ahead, that shows one of its configurations further back.</summary>
	static ZSUConfigurationSelector Selector(string name, float x, string title, string configurationName, int count)
	{
		// The dialog stands at (x,0,1) and measures 100 × 300, so 0.1 × 0.3 in world units.
		var selector = Add<ZSUConfigurationSelector>(Proxy(name, new Vector3(x, 0, 1), "cytaVio.UI.Utility.SliderDialog", new Vector3(100, 300, 1)).gameObject);
		selector.Title = title;
		selector.Configurations = new GameObject[count];
		for (int i = 0; i < count; i++)
			selector.Configurations[i] = Obj(configurationName + i, null, new Vector3(3 * x, 0.2f * (i - 1), 2), null, typeof(MeshRenderer));
		return selector;
	}

	/// <summary>The stylus and the components built on it, facing the stylus along +z.</summary>
	static void Samples()
	{
		// With stylusAhead 0 the stylus starts at the origin, facing +z.
		GameObject stylus = Rig(Vector3.zero);
		// A small rigid "Projectile" with KillProjectile, given to FireWeapons as what it fires.
		GameObject shot = Prefab(Body(Obj("SampleProjectile", null, Vector3.zero, "Projectile", typeof(KillProjectile)), 0.1f));
		Add<FireWeapons>(stylus).m_projectile = shot;
		Add<ZSUSimpleStylus>(Obj("SimpleStylus"));

		Selector("ConfigurationSelector", -0.2f, "Configurations", "Configuration", 3);
		// Only this second selector waits for apply. It has two configurations.
		Selector("ApplySelector", -0.35f, "Apply to choose", "AppliedConfiguration", 2).WaitsForApply = true;

		var button = Proxy("ButtonProxy", new Vector3(0.2f, 0, 1), "cytaVio.UI.Utility.Button", new Vector3(100, 50, 1));
		// The tooltip is 0.06 above the button it targets and has no collider.
		var tip = Proxy("ToolTip", new Vector3(0.2f, 0.06f, 1), "cytaVio.UI.Utility.Window", new Vector3(120, 40, 1), false);
		Add<ZSUToolTip>(tip.gameObject).TargetProxy = button;
		Tools();

		// the stereo rig: left and right eye cameras under the core's camera, and animated settings
		GameObject cam = GameObject.Find("ZSCore").GetComponent<ZSCore>().m_currentCamera;
		string[] eyes = { "Left", "Right" };
		// The loop index is cast to ZSCore.Eye, so eyes[i] gets enum value i.
		for (int i = 0; i < 2; i++)
			Obj(eyes[i] + "Camera", cam.transform, Vector3.zero, null, typeof(Camera), typeof(ZSCustomCamera)).GetComponent<ZSCustomCamera>().m_eye = (ZSCore.Eye)i;
		Obj("CoreAnimation", null, Vector3.zero, null, typeof(ZSCoreAnimationTarget));
	}

	static GameObject Block(string name, Vector3 at, float size)
	{
		GameObject block = Obj(name, null, at, null, typeof(MeshFilter), typeof(MeshRenderer));
		// The box collider matches the cube's edge length.
		Add<BoxCollider>(block).size = Vector3.one * size;
		var mesh = new Mesh { name = "cube" };
		var corners = new Vector3[8];
		for (int i = 0; i < 8; i++)
			corners[i] = 0.5f * size * new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1);
		mesh.vertices = corners;
		// The mesh gets vertices and bounds only.
		mesh.RecalculateBounds();
		block.GetComponent<MeshFilter>().mesh = mesh;
		return block;
	}

	/// <summary>The stylus tools: measuring, dragging, the pip camera and snapping.</summary>
	static void Tools()
	{
		Add<ZSStylusSelector>(Obj("StylusSelector"));
		Block("MeasureBlock", new Vector3(0, -0.25f, 1), 0.1f);
		string[] kinds = { "Linear", "Angular" };
		for (int i = 0; i < 2; i++)
		{
			GameObject widget = Obj(kinds[i] + "Widget", null, Vector3.zero, null, typeof(ZSMeasureWidget), typeof(MeshRenderer));
			// Each widget starts inactive and is handed to its tool.
			widget.SetActive(false);
			var tool = Add<ZSMeasureTool>(Obj(kinds[i] + "Measure"));
			tool._isAngular = i == 1;
			// The linear tool takes button 2 and the angular tool button 3. The drag tool takes
			// button 1, so button 0, used by click, is taken by neither.
			tool._toolButtons = new[] { 2 + i };
			tool._widgets = new[] { widget.GetComponent<ZSMeasureWidget>() };
		}
		Add<ZSDragTool>(Obj("DragTool"))._toolButtons = new[] { 1 };

		GameObject pip = Obj("PipCamera", null, new Vector3(0.35f, -0.25f, 1.2f), null, typeof(MeshRenderer), typeof(Animation), typeof(PipCamera));
		pip.transform.localScale = Vector3.one * 0.1f;
		Add<SphereCollider>(pip);
		var camera = pip.GetComponent<PipCamera>();
		camera.SpotLight = Obj("SpotLight", pip.transform, Vector3.zero, null, typeof(Light)).GetComponent<Light>();
		camera.SpotLight.type = LightType.Spot;
		// The spotlight starts off.
		camera.SpotLight.enabled = false;
		camera.Canopy = Obj("Canopy", pip.transform, new Vector3(0, 0.6f, 0), null, typeof(MeshRenderer));
		camera.BodyRenderer = pip.renderer;
		// The body's shared material and PlainMaterial are one material instance.
		camera.PlainMaterial = camera.BodyRenderer.sharedMaterial = Mat("Plain");
		camera.SelectedMaterial = Mat("Selected");
		camera.LitMaterial = Mat("Lit");
		camera.LitAndSelectedMaterial = Mat("LitAndSelected");
		var spline = Add<SplineDrawer>(Obj("Spline"));
		spline.Knots = new Transform[5];
		for (int i = 0; i < 5; i++)
			spline.Knots[i] = Obj("Knot" + i, spline.transform, new Vector3(0.5f, 0.3f - 0.15f * i, 1.5f + 0.1f * i)).transform;

		// the mates and the snap points are in reach of each other, not of the stylus's ray
		GameObject mate = Obj("FixedMate", null, new Vector3(-0.5f, 0.1f, 1.2f));
		mate.layer = Physics.IgnoreRaycastLayer;
		mate.transform.rotation = Quaternion.Euler(0, 0, 30);
		var mateCollider = Add<SphereCollider>(mate);
		// A tiny 0.01 trigger, turned 30° about z.
		mateCollider.radius = 0.01f;
		mateCollider.isTrigger = true;
		GameObject fixedBlock = Block("FixedSnapBlock", new Vector3(-0.5f, -0.3f, 1.2f), 0.1f);
		// Kinematic, so the block stays put while it has a rigid body.
		Add<Rigidbody>(fixedBlock).isKinematic = true;
		// At 0.05 above the centre of a 0.1 block, the point sits on its top face.
		GameObject point = Obj("FixedSnapPoint", fixedBlock.transform, new Vector3(0, 0.05f, 0));
		point.layer = Physics.IgnoreRaycastLayer;
		var fixedSnap = Add<FixedSnap>(point);
		fixedSnap.mateObject = mate;

		GameObject floor = Obj("CoplanarMate", null, new Vector3(0, -0.6f, 1.2f));
		floor.layer = Physics.IgnoreRaycastLayer;
		var floorCollider = Add<BoxCollider>(floor);
		// A flat 1 × 0.01 × 1 trigger at y −0.6 serves as the coplanar mate.
		floorCollider.size = new Vector3(1, 0.01f, 1);
		floorCollider.isTrigger = true;
		GameObject flatBlock = Block("CoplanarSnapBlock", new Vector3(0, -0.3f, 2.4f), 0.1f);
		Add<Rigidbody>(flatBlock).isKinematic = true;
		GameObject face = Obj("CoplanarSnapPoint", flatBlock.transform, new Vector3(0, -0.05f, 0));
		face.layer = Physics.IgnoreRaycastLayer;
		// The point sits on the block's bottom face, turned 180° about x so that it faces down.
		face.transform.localRotation = Quaternion.Euler(180, 0, 0);
		var coplanar = Add<CoplanarSnap>(face);
		coplanar.mateObject = floor;
		coplanar.snapMargin = 0.02f;
		// The square of ±0.05 matches the block's 0.1 face. snapMargin is 0.02.
		coplanar.Polygon = new[] { new Vector2(-0.05f, -0.05f), new Vector2(0.05f, -0.05f), new Vector2(0.05f, 0.05f), new Vector2(-0.05f, 0.05f) };
	}
}
