/*
 * Integration tests for the game's scene components, run on a stepped host that advances frames or
 * simulated seconds and records sounds, logs and level requests. Shared fields hold the objects of
 * one test. They are filled by a chain of builders: Base makes the level and audio managers, Scene
 * adds the crate, its stars, pieces and the platform on top of that, and IslandScene or
 * TriggerScene extend Scene further. Each test builds what it needs, delivers collisions or
 * triggers with SendMessage, runs the host for a set time and then checks the resulting state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	/// <summary>
	/// Scene objects shared by the builders below. Each builder overwrites them, so they always
	/// refer to the latest objects built.
	/// </summary>
	LevelManager lm;
	AudioManager am;
	AudioSource fx, music;
	GameObject crate, plat;
	Star[] stars = new Star[3];
	Island island;
	Lantern lantern;
	Animation tiki, gate;
	BoxTrigger bt;
	ParticleEmitter fire, smoke;

	/// <summary>
	/// Clips have no audio data; only their length matters to the code under test, which uses it as
	/// the playing time.
	/// </summary>
	static AudioClip Clip(float length = 1f) { return new AudioClip { length = length }; }

	/// <summary>
	/// The hit's relative velocity points straight up, so its speed is the value the crash and
	/// hit-sound rules are tested against.
	/// </summary>
	static Collision Hit(Collider c, float speed) { return new Collision(c, new Vector3(0, speed, 0)); }

	/// <summary>
	/// Reuses a surviving AudioManager singleton when there is one, so fx and music always belong
	/// to the instance that will play sounds.
	/// </summary>
	void Base()
	{
		lm = Make<LevelManager>("LevelManager");
		am = AudioManager.Instance ?? Program.BuildAudioManager();
		fx = am.transform.Find("EffectsPlayer").audio;
		music = am.transform.Find("MusicPlayer").audio;
	}

	/// <summary>
	/// The crate starts with three inactive stars as children. Its pieces template is parked far
	/// below the scene, and the template's Piece sits at local (0.5, 0.5, 0). A crash test later
	/// finds that piece at world (0.5, 0.5, 0), which shows the spawned copy is placed at the
	/// crate, at the origin.
	/// </summary>
	void Scene()
	{
		Base();
		crate = Make("Crate");
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<AudioSource>();
		Crate cr = crate.AddComponent<Crate>();
		cr.woodHits = new[] { Clip() };
		for (int i = 0; i < 3; i++) {
			GameObject s = Make("Star" + (i + 1), crate);
			s.AddComponent<Rigidbody>();
			stars[i] = s.AddComponent<Star>();
			s.active = false;
		}
		cr.star1 = stars[0];
		cr.star2 = stars[1];
		cr.star3 = stars[2];
		cr.pieces = Make("Pieces");
		cr.pieces.transform.position = new Vector3(0, -1000, 0);
		Make<ParticleEmitter>("SuccessSparks", cr.pieces).enabled = false;
		Make<Rigidbody>("Piece", cr.pieces).transform.localPosition = new Vector3(0.5f, 0.5f, 0);
		// With a zero pull force the Attraction leaves the crate alone until a CrateSensor raises
		// the force.
		Attraction at = crate.AddComponent<Attraction>();
		at.pullTarget = Make("Target").transform;
		at.pullTarget.position = new Vector3(0, -10, 0);
		at.pullForce = 0;
		plat = Make("Platform");
		plat.AddComponent<Rigidbody>();
		plat.AddComponent<BoxCollider>();
		// Thruster shapes give the platform child colliders. A hit from one of them must count as
		// the platform and not as the level.
		foreach (string n in new[] { "ThrusterLeftBackShape", "ThrusterRightBackShape", "ThrusterLeftFrontShape", "ThrusterRightFrontShape" })
			Make<BoxCollider>(n, plat);
	}

	/// <summary>
	/// Builds an island around the Scene crate, with a tiki and a lantern whose emitter starts off.
	/// It then steps one frame before the test acts.
	/// </summary>
	void IslandScene()
	{
		Scene();
		GameObject g = Make("Island");
		island = g.AddComponent<Island>();
		island.crate = crate;
		island.platform = plat;
		tiki = Make<Animation>("Tiki", g);
		island.tikiMan = tiki.gameObject.AddComponent<TikiMan>();
		lantern = Make<Lantern>("Lantern", g);
		Make<Animation>("Model", lantern.gameObject);
		lantern.lanternEmitter = Make<ParticleEmitter>("Emitter", lantern.gameObject);
		lantern.lanternEmitter.emit = false;
		lantern.lanternExplosion = Make<ParticleEmitter>("Explosion", lantern.gameObject);
		lantern.lanternSound = lantern.gameObject.AddComponent<AudioSource>();
		lantern.lanternSound.clip = Clip();
		island.lantern = lantern;
		island.lanternLight = Make<Light>("Light", g);
		Host.Step();
	}

	void TriggerScene()
	{
		Scene();
		bt = Make<BoxTrigger>("Zone");
		bt.gameObject.AddComponent<BoxCollider>();
		gate = Make<Animation>("Gate");
		gate.gameObject.AddComponent<Triggerable>().trigger = bt;
	}

	/// <summary>
	/// The path points to the spawned copy of the pieces template, not to the template made in
	/// Scene.
	/// </summary>
	ParticleEmitter Sparks() { return GameObject.Find("/Pieces(Clone)/SuccessSparks").particleEmitter; }

	/// <summary>
	/// Each call overwrites fire and smoke, so they always belong to the most recently built bomb.
	/// </summary>
	Explosive Bomb(float x)
	{
		GameObject g = Make("Explosive");
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<SphereCollider>();
		GameObject e = Make<ExplosionScript>("Explosion", g).gameObject;
		fire = Make<ParticleEmitter>("Fire", e);
		fire.gameObject.AddComponent<FireScript>();
		smoke = Make<ParticleEmitter>("Smoke", e);
		smoke.gameObject.AddComponent<SmokeScript>();
		return g.AddComponent<Explosive>();
	}

	[Fact]
	public void CrateHasEasyControlsAfterFirstLaunchAndFailsLevelOnTimeHeldStill()
	{
		// The intro scene is built and stepped first. Then the builder hook makes
		// LoadLevel("Game") build Scene as the new level.
		Program.BuildIntroScene();
		Host.Step();
		Host.sceneBuilder = n => Scene();
		Application.LoadLevel("Game");
		// At 2.9 s the crate has easy-control drag and the level has not failed yet. After 0.2 s
		// more, 3.1 s in all, still with no input, the level fails on time.
		Host.RunSeconds(2.9f);
		Assert.True(crate.rigidbody.drag == 0.2f && crate.rigidbody.angularDrag == 0.7f);
		Assert.False(lm.failed);
		Host.RunSeconds(0.2f);
		Assert.Equal(LevelManager.FailureType.TIME, lm.failureType);
		// The failure plays exactly one effect, the third of the AudioManager's sound effects.
		Assert.Same(am.soundEffects[2], Assert.Single(fx.oneShots).Key);
	}

	[Fact]
	public void CrateHitPastBreakLimitBreaksFailsAndCountsAchievement20()
	{
		Scene();
		Host.Step();
		// A speed of 201 is past the break limit. The crate deactivates, and its pieces appear
		// without success sparks.
		crate.SendMessage("OnCollisionEnter", Hit(Make<BoxCollider>("Rock"), 201));
		Assert.Equal(LevelManager.FailureType.CRASH, lm.failureType);
		Assert.False(crate.active);
		Assert.False(Sparks().enabled);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), GameObject.Find("/Pieces(Clone)/Piece").transform.position);
		Assert.Equal(1, AchievementManager.Instance.GetAchievement("20").progress);
	}

	[Fact]
	public void CrateHitSoundScalesAndIsRateLimitedLevelEndsPerfectionPlatformKeepsWeightlessTimer()
	{
		Scene();
		// Waits 0.6 s before the first hit, and waits again before the platform hit, so each hit
		// lands outside the sound rate limit of the hit before it.
		Host.RunSeconds(0.6f);
		BoxCollider wall = Make<BoxCollider>("Wall");
		wall.tag = "Level";
		crate.SendMessage("OnCollisionEnter", Hit(wall, 35));
		// This second hit comes in the same frame as the first, so it is rate limited. Only the
		// first plays, at volume 0.5 for speed 35.
		crate.SendMessage("OnCollisionEnter", Hit(wall, 50));
		Assert.Equal(0.5f, Assert.Single(crate.audio.oneShots).Value, 4);
		// Touching a wall tagged "Level" loses the perfection bonus and resets the weightless
		// timer to zero.
		Assert.False(lm.perfection);
		Assert.Equal(0f, lm.weightlessTime);
		Host.RunSeconds(0.6f);
		// A hit from a platform thruster collider plays no sound and leaves the weightless timer
		// running, which by then exceeds 0.5 s.
		crate.SendMessage("OnCollisionEnter", Hit(plat.transform.Find("ThrusterLeftFrontShape").collider, 10));
		Assert.Single(crate.audio.oneShots);
		Assert.True(lm.weightlessTime > 0.5f);
	}

	[Fact]
	public void OnlyFirstDecisionOfLevelCounts()
	{
		IslandScene();
		BoxCollider ground = Make<BoxCollider>("Ground");
		ground.tag = "Terrain";
		// A slow touch on ground tagged Terrain fails the level first. The later crash at speed
		// 300 and the island entry must then change nothing: no break, no achievement, no
		// completion and no second sound.
		crate.SendMessage("OnCollisionEnter", Hit(ground, 1));
		crate.SendMessage("OnCollisionEnter", Hit(ground, 300));
		island.SendMessage("OnTriggerEnter", crate.collider);
		Host.RunSeconds(2);
		Assert.True(lm.failed && !lm.success && crate.active);
		Assert.Equal(LevelManager.FailureType.TERRAIN, lm.failureType);
		Assert.Equal(0, AchievementManager.Instance.GetAchievement("20").progress);
		Assert.False(GlobalSettings.Instance.GetCurrentLevel().userDataLevel.isComplete);
		Assert.Single(fx.oneShots);
	}

	[Fact]
	public void CrateSensorPullsCrateInsideAndReleasesItOnExit()
	{
		Scene();
		CrateSensor cs = Make<CrateSensor>("Sensor");
		cs.crate = crate;
		Host.Step();
		Attraction at = crate.GetComponent<Attraction>();
		// Entry switches the pull on at force 35. Restart followed by OnTriggerStay still reports
		// the crate inside, and exit sets the force back to 0.
		cs.SendMessage("OnTriggerEnter", crate.collider);
		Assert.Equal(35f, at.pullForce);
		cs.Restart();
		cs.SendMessage("OnTriggerStay", crate.collider);
		Assert.True(cs.CrateInside);
		cs.SendMessage("OnTriggerExit", crate.collider);
		Assert.Equal(0f, at.pullForce);
	}

	[Fact]
	public void AttractionPullsBodyTowardsTarget()
	{
		Rigidbody rb = Make<Rigidbody>("Ball");
		Attraction at = rb.gameObject.AddComponent<Attraction>();
		at.pullTarget = Make("Hole").transform;
		// The target sits 40 units straight up with force 50. After one step the body moves only
		// along y, at the expected speed of 1.
		at.pullTarget.position = new Vector3(0, 40, 0);
		at.pullForce = 50;
		Host.Step();
		Assert.Equal(1f, rb.velocity.y, 4);
		Assert.Equal(0f, rb.velocity.x);
	}

	[Fact]
	public void Fixed2DKeepsBodyOnPlaneTurningAboutZOnly()
	{
		Rigidbody rb = Make<Rigidbody>("Body");
		rb.gameObject.AddComponent<Fixed2D>();
		rb.position = new Vector3(1, 2, 3);
		rb.rotation = Quaternion.Euler(20, 10, 30);
		// Only the z Euler angle is captured before the step, because Fixed2D must keep that angle
		// and zero the other two, along with the z position.
		float z = rb.rotation.eulerAngles.z;
		Host.Step();
		Assert.Equal(new Vector3(1, 2, 0), rb.position);
		Assert.Equal(Quaternion.Euler(0, 0, z), rb.rotation);
	}

	[Fact]
	public void IslandKeepingCrateWinsLevelWithStarsAndScoreSaved()
	{
		IslandScene();
		LevelData level = GlobalSettings.Instance.GetCurrentLevel();
		// Entering the island excites the tiki at once. The win follows once the crate has stayed
		// for about 1.6 s.
		island.SendMessage("OnTriggerEnter", crate.collider);
		Assert.True(tiki.IsPlaying("Excited"));
		Host.RunSeconds(1.6f);
		Assert.True(lm.success);
		// Three stars are written both to the level's saved data and to the global star total.
		Assert.Equal(3, new UserDataLevel(level).starCount);
		Assert.Equal(3, UserData.Instance.GetIntOption(UserData.StarCount));
		// On a win each star is activated and launched, the crate is hidden, the success sparks
		// turn on and the island lantern lights up. The last effect played is sound effect index
		// 1.
		Assert.All(stars, s => Assert.True(s.gameObject.active && s.rigidbody.velocity.magnitude > 0));
		Assert.False(crate.active);
		Assert.True(Sparks().enabled);
		Assert.True(island.lanternLight.enabled && lantern.lanternEmitter.emit);
		Assert.Same(am.soundEffects[1], fx.oneShots.Last().Key);
	}

	[Fact]
	public void LanternBurstsAtEachNewQuarterAsIslandCountRunsUpAndDown()
	{
		IslandScene();
		island.SendMessage("OnTriggerEnter", crate.collider);
		// After 0.4 s on the island one lantern burst has played: its sound is playing and 10
		// particles were emitted.
		Host.RunSeconds(0.4f);
		Assert.True(lantern.lanternSound.isPlaying);
		Assert.Equal(10, lantern.lanternEmitter.particleCount);
		// Leaving the island returns the tiki to Idle. The 0.2 s away lets the count run back
		// down.
		island.SendMessage("OnTriggerExit", crate.collider);
		Assert.True(tiki.IsPlaying("Idle"));
		Host.RunSeconds(0.2f);
		island.SendMessage("OnTriggerEnter", crate.collider);
		// After re-entry, 1.2 s is not enough to win but 1.4 s is. The 40 particles are four
		// bursts of ten, one for each quarter reached.
		Host.RunSeconds(1.2f);
		Assert.False(lm.success);
		Host.RunSeconds(0.2f);
		Assert.True(lm.success);
		Assert.Equal(40, lantern.lanternEmitter.particleCount);
		// Restart clears the lantern particles and switches the light off.
		island.Restart();
		Assert.Equal(0, lantern.lanternEmitter.particleCount);
		Assert.False(island.lanternLight.enabled);
	}

	[Fact]
	public void ExplosiveHitByCrateChainsToNeighbourAndFailsWithTnt()
	{
		// Layer names are registered before the scene is built, so that name-based layer lookups
		// in the explosive code resolve.
		LayerMask.names = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "", "CanHit" };
		Scene();
		// The hit bomb at x = 5 is built last, so the fire and smoke fields are its emitters. Its
		// neighbour sits 20 units further along x.
		Explosive next = Bomb(25), bomb = Bomb(5);
		// Four idle frames show that the fire and smoke do not emit before any hit.
		Host.Run(4);
		Assert.False(fire.emit || smoke.emit);
		// The crate's hit detonates the bomb. The bomb deactivates, its fire and smoke start, and
		// the explosion sound plays first. The crate is pushed away toward negative x, is
		// destroyed, and the level fails with TNT.
		bomb.SendMessage("OnCollisionEnter", Hit(crate.collider, 5));
		Assert.False(bomb.gameObject.active);
		Assert.True(fire.emit && smoke.emit);
		Assert.Same(am.soundEffects[0], fx.oneShots[0].Key);
		Assert.True(crate.rigidbody.velocity.x < 0);
		Assert.False(crate.active);
		Assert.Equal(LevelManager.FailureType.TNT, lm.failureType);
		// The chained neighbour is still active after 0.08 s but has exploded by 0.14 s, so the
		// chain is delayed and not immediate.
		Host.RunSeconds(0.08f);
		Assert.True(next.gameObject.active);
		Host.RunSeconds(0.06f);
		Assert.False(next.gameObject.active);
		// Reset reactivates an exploded bomb so the level can be replayed.
		bomb.Reset();
		Assert.True(bomb.gameObject.active);
	}

	[Fact]
	public void BoxTriggerSwitchesItsTriggerableAndParticles()
	{
		TriggerScene();
		GameObject frame = Make<ParticleEmitter>("Frame").gameObject;
		frame.AddComponent<ParticleAnimator>();
		// With colour changes and dispersal enabled, entry recolours the frame particles to the
		// triggered colours, applies the random force and stops emission. Exit restores the
		// colours, and ResetParticles restores emission and zeroes the force.
		bt.visibleParticles = bt.ChangeColorOnEnter = bt.ChangeColorOnExit = bt.DisperseOnEnter = true;
		bt.particleFrame = frame;
		bt.ParticleTriggeredColors = Enumerable.Repeat(Color.red, 5).ToArray();
		bt.ParticleRandomForce = Vector3.one;
		Host.Step();
		ParticleAnimator pa = bt.GetComponentInChildren<ParticleAnimator>();
		bt.SendMessage("OnTriggerEnter", crate.collider);
		Assert.True(gate.IsPlaying("TriggerEnter"));
		Assert.Equal(Color.red, pa.colorAnimation[0]);
		Assert.Equal(Vector3.one, pa.rndForce);
		Assert.False(pa.particleEmitter.emit);
		bt.SendMessage("OnTriggerExit", crate.collider);
		Assert.True(gate.IsPlaying("TriggerExit"));
		Assert.NotEqual(Color.red, pa.colorAnimation[0]);
		bt.ResetParticles();
		Assert.True(pa.particleEmitter.emit && pa.rndForce == Vector3.zero);
	}

	[Fact]
	public void BoxTriggerExitsOnlyWhenBothHaveLeftAndIgnoresPausedGame()
	{
		TriggerScene();
		Host.Step();
		// Events that arrive while the level manager is paused are ignored. The gate only plays
		// TriggerExit once both the crate and the platform have left while unpaused.
		lm.paused = true;
		bt.SendMessage("OnTriggerEnter", crate.collider);
		Assert.False(gate.isPlaying);
		lm.paused = false;
		bt.SendMessage("OnTriggerEnter", crate.collider);
		bt.SendMessage("OnTriggerEnter", plat.collider);
		// The crate leaves while the platform is still inside, so the gate stays on TriggerEnter.
		bt.SendMessage("OnTriggerExit", crate.collider);
		lm.paused = true;
		bt.SendMessage("OnTriggerExit", plat.collider);
		Assert.True(gate.IsPlaying("TriggerEnter"));
		lm.paused = false;
		bt.SendMessage("OnTriggerExit", plat.collider);
		Assert.True(gate.IsPlaying("TriggerExit"));
	}

	[Fact]
	public void LevelTriggerLogsCrateAndPlatform()
	{
		LevelTrigger lt = Make<LevelTrigger>("LevelBounds");
		lt.crate = Make<BoxCollider>("Crate");
		lt.platform = Make<BoxCollider>("Platform");
		foreach (string m in new[] { "OnTriggerEnter", "OnTriggerExit" }) {
			lt.SendMessage(m, lt.crate);
			lt.SendMessage(m, lt.platform);
		}
		// Each entry and exit is logged with the object's name, in order of arrival.
		Assert.Equal(new[] { "Crate entered", "Platform entered", "Crate exited", "Platform exited" }, Host.log);
	}

	[Fact]
	public void LightFlickerVariesIntensityAroundStart()
	{
		Light l = Make<Light>("Torch");
		l.intensity = 2;
		l.gameObject.AddComponent<LightFlicker>();
		Host.Step();
		// Two consecutive frames must differ, and each must stay within 0.07 of the starting
		// intensity of 2.
		float first = l.intensity;
		Host.Step();
		Assert.NotEqual(first, l.intensity);
		Assert.InRange(l.intensity, 1.93f, 2.07f);
	}

	[Fact]
	public void DecalSetsSpriteUVsSizeAndRotation()
	{
		GameObject sign = Make("Sign");
		sign.transform.rotation = Quaternion.Euler(0, 0, 90);
		// The decal with a SimpleSprite gets its UVs and size from its fields, and rz becomes its
		// local z rotation under the 90° sign. The decal without a sprite gets rz as its world z
		// rotation instead.
		Decal d = Make<SimpleSprite>("Decal", sign).gameObject.AddComponent<Decal>();
		d.u0 = 0.25f;
		d.v0 = 0.5f;
		d.width = 3;
		d.height = 2;
		d.rz = 30;
		d.id = 19;
		Decal w = Make<Decal>("World", sign);
		w.rz = 30;
		Host.Step();
		SimpleSprite s = d.GetComponent<SimpleSprite>();
		Assert.Equal(new Rect(0.25f, 0.5f, 0.75f, 0.5f), s.uvRect);
		Assert.True(s.width == 3 && s.height == 2);
		Assert.Equal(30f, d.transform.localRotation.eulerAngles.z, 3);
		Assert.Equal(30f, w.transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void EnvironmentDressesCurrentCampaign()
	{
		Base();
		LevelManifestManager.Instance.LoadLevelData();
		// Campaign 1 dresses the scene: two-entry arrays give their second entry, while one-entry
		// arrays give their only entry. The terrain materials get the sky texture here because
		// skies and terrainTextures are the same array.
		GlobalSettings.Instance.campaign = LevelManifestManager.Instance.GetCampaign(1);
		Environment env = Make<Environment>("Environment");
		env.skies = env.terrainTextures = new Texture[] { new Texture(), new Texture() };
		env.terrainMeshes = new[] { new Mesh() };
		env.sunColors = env.leafColors = env.vineColors = new[] { Color.white, Color.red };
		env.leafActive = new[] { false, true };
		env.fireFliesActive = env.rainActive = env.starsActive = new[] { false };
		env.skyMaterial = new Material();
		env.leafMaterial = new Material();
		env.vineMaterial = new Material();
		env.terrainMaterials = new[] { new Material() };
		env.sun = Make<Light>("Sun");
		env.leaf = Make<ParticleEmitter>("Leaves");
		env.fireFlies = Make<ParticleEmitter>("FireFlies");
		env.rain = Make<ParticleEmitter>("Rain");
		env.stars = Make<ParticleEmitter>("Stars");
		env.terrain = Make<MeshFilter>("Terrain");
		Host.Step();
		Assert.Same(env.skies[1], env.skyMaterial.mainTexture);
		Assert.Same(env.skies[1], env.terrainMaterials[0].mainTexture);
		Assert.Same(env.terrainMeshes[0], env.terrain.mesh);
		Assert.Equal(Color.red, env.sun.color);
		Assert.True(env.leaf.emit && !env.rain.emit);
		// The environment also starts the campaign's music, which is the third entry of the music
		// files.
		Assert.True(music.isPlaying && music.clip == am.musicFiles[2]);
		// While paused, the leaf particles already emitted remain and rain never emits. Reapply
		// sets the vine emission colour from the campaign colours.
		lm.paused = true;
		Host.Step();
		Assert.True(env.leaf.particleCount > 0 && env.rain.particleCount == 0);
		env.Reapply();
		Assert.Equal(Color.red, env.vineMaterial.GetColor("_EmisColor"));
	}

	[Fact]
	public void CameraPanDragsWithinBoundsAndZooms()
	{
		// Display quality 1 is expected to switch off the vignette and bloom effects.
		UserData.Instance.SetIntOption("DISPLAY_QUALITY", 1);
		Base();
		lm.levelBounds = new Bounds(Vector3.zero, new Vector3(100, 100, 0));
		Make<UIManager>("UIManager");
		GameObject cam = Make("Camera");
		Vignetting vig = cam.AddComponent<Vignetting>();
		BloomAndFlares bloom = cam.AddComponent<BloomAndFlares>();
		SmoothFollowCS sf = cam.AddComponent<SmoothFollowCS>();
		CameraPan cp = cam.AddComponent<CameraPan>();
		cp.defaultDistance = 100;
		cp.dragTarget = Make("Focus").transform;
		Host.Step();
		Assert.False(vig.enabled || bloom.enabled);
		cp.SetEnabled(true);
		// ResetCamera places the camera defaultDistance back along -z from the origin.
		cp.ResetCamera();
		Assert.Equal(new Vector3(0, 0, -100), cam.transform.position);
		Input.mousePosition = new Vector3(100, 100, 0);
		Host.PressMouse(0);
		Host.Step();
		Input.mousePosition = new Vector3(90, 95, 0);
		Host.Step();
		// This drag pulls far past the bounds, which are 100 wide and centred at the origin. The
		// focus must stay within them, ending at (10, 10, 0).
		Input.mousePosition = new Vector3(-100, 90, 0);
		Host.Step();
		Assert.Equal(new Vector3(10, 10, 0), cp.dragTarget.position);
		// A scroll of 0.1 zooms the follow distance from the default of 100 down to 90.
		Host.SetAxis("Mouse ScrollWheel", 0.1f);
		Host.Step();
		Assert.Equal(90f, sf.distance, 3);
	}

	[Fact]
	public void BackgroundCameraCropsSpriteToViewAfterResize()
	{
		Screen.width = 1600;
		Screen.height = 1000;
		GameObject g = Make("BackgroundCamera");
		// The object is inactive while it is set up, so the components initialise only on
		// activation, with all fields assigned.
		g.active = false;
		g.AddComponent<Camera>();
		g.AddComponent<AspectRatio>();
		BackgroundCamera bc = g.AddComponent<BackgroundCamera>();
		bc.sprite = Make<SimpleSprite>("Background");
		bc.sprite.gameObject.AddComponent<Renderer>();
		bc.texture = new Texture2D(1, 1);
		bc.anchorTop = true;
		g.active = true;
		// Screen aspect is 1600/1000 = 1.6, so the square texture shows a band 1/1.6 = 0.625 tall.
		// Anchoring at the top gives y = 1 - 0.625 = 0.375.
		Assert.Equal(new Rect(0, 0.375f, 1, 0.625f), bc.sprite.uvRect);
		Assert.Same(bc.texture, bc.sprite.renderer.material.mainTexture);
		Host.Step();
		// At 800x1000 the aspect is 0.8, so the crop becomes 0.8 wide and centred: x = (1 - 0.8) /
		// 2 = 0.1.
		Screen.width = 800;
		Host.Step();
		Assert.Equal(0.1f, bc.sprite.uvRect.x, 4);
		Assert.Equal(0.8f, bc.sprite.uvRect.width, 4);
	}

	[Fact]
	public void GUICameraSizesToReferenceHidesShowsAndStopsRendering()
	{
		Screen.width = 960;
		Screen.height = 1200;
		GUICamera gc = Make<Camera>("GUICamera").gameObject.AddComponent<GUICamera>();
		gc.camera.cullingMask = 5;
		Host.Step();
		// The orthographic size matches the 1200-pixel screen height. Hiding and showing move the
		// camera to z = 500 and z = -500.
		Assert.Equal(1200f, gc.camera.orthographicSize);
		gc.HideAll();
		Assert.Equal(500f, gc.transform.position.z);
		gc.ShowAll();
		Assert.Equal(-500f, gc.transform.position.z);
		gc.EnableRendering(false);
		// Disabling rendering clears the culling mask, and enabling it restores the mask saved
		// earlier (5).
		Assert.Equal(0, gc.camera.cullingMask);
		gc.EnableRendering(true);
		Assert.Equal(5, gc.camera.cullingMask);
	}

	[Fact]
	public void AspectRatioFollowsScreenAndRaisesChangedOnce()
	{
		AspectRatio ar = Make<Camera>("Camera").gameObject.AddComponent<AspectRatio>();
		int changes = 0;
		ar.Changed += s => changes++;
		Host.Step();
		Screen.width = 2048;
		Screen.height = 1024;
		// Two frames at 2048x1024 set the aspect to 2 but raise Changed only once.
		Host.Run(2);
		Assert.Equal(2f, ar.camera.aspect);
		Assert.Equal(1, changes);
	}

	[Fact]
	public void ExitButtonReturnsToFirstScene()
	{
		Make<ExitButton>("Exit");
		Screen.width = 1024;
		Screen.height = 768;
		// The click lands near the lower right of the 1024x768 screen and must request the "Intro"
		// level.
		Input.mousePosition = new Vector3(1000, 30, 0);
		Host.PressMouse(0);
		Host.Step();
		Assert.Equal(new[] { "Intro" }, Host.levelRequests);
	}

	[Fact]
	public void AudioManagerKeepsOneInstanceAndMutesSongAndSoundSwitchedOffBeforeLaunch()
	{
		// Both options are switched off before the AudioManager exists, so the muting applies from
		// launch.
		UserData.Instance.SetBoolOption("OPTION_MUSIC", false);
		UserData.Instance.SetBoolOption("OPTION_SOUNDFX", false);
		Base();
		// Loading "Game" builds a second AudioManager. Only the first instance must survive.
		Host.sceneBuilder = n => Make<AudioManager>("AudioManager");
		AudioSource ambience = Make<AudioSource>("Ambience");
		ambience.clip = Clip(90);
		Host.Step();
		Assert.True(ambience.mute);
		// Song request 7 must map to the second music file, and that song plays muted.
		am.PlaySong(7);
		Assert.True(music.isPlaying && music.clip == am.musicFiles[1] && music.mute);
		Application.LoadLevel("Game");
		Host.Step();
		Assert.Same(am, Assert.Single(Object.FindObjectsOfType(typeof(AudioManager))));
		am.PlayExplosion();
		Assert.True(fx.mute);
	}

	[Fact]
	public void AudioManagerKeepsPlayingSongSkipsUnknownAndMutesByClipLength()
	{
		UserData.Instance.SetBoolOption("OPTION_MUSIC", true);
		UserData.Instance.SetBoolOption("OPTION_SOUNDFX", true);
		Base();
		am.musicFiles[1].length = 90;
		fx.clip = Clip(60);
		// An AudioSource with no clip is reported in the log as "clip is Silent".
		Make<AudioSource>("Silent");
		Host.Step();
		am.PlaySong(1);
		Host.RunSeconds(60);
		// Requesting the song already playing does not restart it, and request 3 is skipped. The
		// 90 s song, started 60 s earlier, has therefore ended 31 s later.
		am.PlaySong(1);
		am.PlaySong(3);
		Host.RunSeconds(31);
		Assert.False(music.isPlaying);
		Assert.Same(am.musicFiles[1], music.clip);
		// Turning music off mutes only the music player and saves the option as false.
		am.musicEnabled = false;
		Assert.True(music.mute);
		Assert.False(fx.mute);
		Assert.Contains("clip is Silent", Host.log);
		Assert.False(UserData.Instance.GetBoolOption("OPTION_MUSIC"));
	}

	[Fact]
	public void MusicManagerKeepsOneInstanceAndMutesEachLoadedScene()
	{
		// The builder hook creates a second MusicManager and an ambience source on load. Only the
		// first manager must survive, and its disabled music setting must mute the new scene's
		// sources.
		MusicManager mm = Make<AudioSource>("Music").gameObject.AddComponent<MusicManager>();
		mm.audio.clip = Clip(90);
		AudioSource ambience = null;
		Host.sceneBuilder = n => {
			ambience = Make<AudioSource>("Ambience");
			ambience.clip = Clip(90);
			Make<AudioSource>("Music").gameObject.AddComponent<MusicManager>();
		};
		Host.Step();
		mm.musicEnabled = false;
		Application.LoadLevel("Game");
		Host.Step();
		Assert.Same(mm, Assert.Single(Object.FindObjectsOfType(typeof(MusicManager))));
		Assert.True(ambience.mute);
	}
}
