/*
 * Builds each scene's object tree by hand through Build's helpers and assigns the object
 * references the game components hold. Register maps the names "GameOver" and "Setup" to their
 * builders for Engine.LoadLevel and sets the layer collision rules. Both builders start with
 * Common, then create objects before the fields that point at them are set. Setup ends with
 * Hazards and Pickups, which build template objects, pass them to Engine.MakePrefab and store the
 * results in spawner fields.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// The two scenes of the game, built in code with the objects, names, tags, components and field
/// values the scripts look up. Prefabs the spawners instantiate are kept out of the scene.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("GameOver", GameOver);
		Engine.RegisterScene("Setup", Setup);

		// The project's layer collision matrix: the dragon falls through the bottom wall onto the
		// kill collider, an invincible dragon passes hazards, the boundary lets the dragon go, and
		// the buttons and the touch pad only take taps.
		Physics2D.IgnoreLayerCollision(PlayerLayer, BottomWallLayer);
		Physics2D.IgnoreLayerCollision(InvincibleLayer, BottomWallLayer);
		Physics2D.IgnoreLayerCollision(InvincibleLayer, HazardLayer);
		Physics2D.IgnoreLayerCollision(BoundaryLayer, PlayerLayer);
		Physics2D.IgnoreLayerCollision(BoundaryLayer, InvincibleLayer);
		// The loop covers all 32 layers, UILayer with itself included, so objects on it collide
		// with nothing.
		for (int layer = 0; layer < 32; layer++) Physics2D.IgnoreLayerCollision(UILayer, layer);
	}

	/// <summary>
	/// The start screen.
	/// </summary>
	public static void GameOver()
	{
		// Must come first: the Find on the next line needs the "Main Camera" that Common creates.
		Common();
		GameObject.Find("Main Camera").AddComponent<OrientationChangeManager>();
		Obj("Item Position Manager").AddComponent<ItemPositionManager>();

		// Scale 0.3 with gravity 1, so the 5 by 4 box covers 1.5 by 1.2 world units.
		GameObject dragon = Dragon("Baby Dragon", 0.3f, 1f);
		GameObject floating = Obj("Floating Dragon Trigger");
		// A 1 by 0.1 trigger at the origin.
		floating.Box(1, 0.1f, true);
		floating.AddComponent<FloatingDragon>();

		GameObject logo = Obj("Logo", 0, 2.2f);
		logo.Picture("logo", 6, 2);

		GameObject highScore = Obj("High Score Container");
		highScore.Picture("high score container", 3, 1);
		Counter(highScore, "High Score Counter", "High Score Digits", 4);
		GameObject previousScore = Obj("Previous Score Container");
		previousScore.Picture("previous score container", 3, 1);
		Counter(previousScore, "Previous Score Counter", "Previous Score Digits", 4);
		GameObject streak = StreakContainer("Coin Streak Container", "Coin Streak Digits", true, 0, 0);

		// Restart is put on UILayer before its collider is added.
		GameObject restart = Obj("Restart").OnLayer(UILayer);
		restart.Picture("restart button", 2.5f, 1.2f);
		restart.Box(2.5f, 1.2f);
		restart.AddComponent<ButtonAnimator>().scaleIncrease = 0.1f;
		restart.AddComponent<Restart>();
		var dummyHUD = restart.AddComponent<DummyHUD>();
		// The dummy HUD parts are root objects parked at y 20, outside the camera's view of y -5
		// to 5.
		dummyHUD.playPauseButton = Obj("Dummy Play Pause Button", 0, 20);
		dummyHUD.playPauseButton.Picture("pause button", 0.9f, 0.9f);
		dummyHUD.coinHolderObject = Obj("Dummy Coin Holder", 0, 20);
		dummyHUD.coinHolderObject.Picture("coin holder x1", 3, 1);
		dummyHUD.healthBarObject = Obj("Dummy Health Bar", 0, 20);
		dummyHUD.healthBarObject.Picture("health bar", 5, 0.4f);

		GameObject chest = Obj("Treasure Chest").OnLayer(UILayer);
		chest.Picture("chest closed", 1.5f, 1.5f);
		chest.Box(1.5f, 1.5f);
		var chestManager = chest.AddComponent<TreasureChestManager>();
		chestManager.chestClosedSprite = Image("chest closed");
		chestManager.chestOpenSprite = Image("chest open");
		// Picture returns the renderer, so enabled = false hides the revealed hat from the start.
		Obj("Revealed Hat", 0, 0.9f, chest).Picture("revealed hat", 0.8f, 0.8f).enabled = false;
		Obj("Progress Bar", 0, -1f, chest).Picture("progress bar", 1.5f, 0.2f);
		Obj("Progress Mask", 0, -1f, chest, "Unlockable Progress Mask").AddComponent<UnlockableProgress>();

		GameObject toggles = SoundToggles(0, 0);

		// The grid goes on UILayer before the loop, so every item and locked overlay inherits it.
		GameObject grid = Obj("Unlockable Grid", 0, -0.5f).OnLayer(UILayer);
		grid.AddComponent<UnlockableGrid>();
		var unlockables = Obj("Unlockables Manager").AddComponent<UnlockablesManager>();
		var items = new List<GameObject>();
		// Column i % 3 - 1 gives -1, 0, 1 and row 1 - i / 3 gives 1, 0, -1, so with 1.5 spacing
		// the items fill a 3 by 3 grid from (-1.5, 1.5) to (1.5, -1.5). Index 4 is the centre and
		// becomes the can; hats 1 to 4 take indices 0 to 3 and hats 5 to 8 take 5 to 8.
		for (int i = 0; i < 9; i++) {
			bool can = i == 4;
			int hatNumber = i < 4 ? i + 1 : i;
			string itemName = can ? "Powerup Can" : "Hat " + hatNumber;
			GameObject item = Obj(itemName, (i % 3 - 1) * 1.5f, (1 - i / 3) * 1.5f, grid, can ? "PowerupCan" : "hat" + hatNumber);
			item.Picture(can ? "powerup can" : "hat icon " + hatNumber, 1, 1);
			item.Box(1, 1);
			item.AddComponent<UnlockablesSelector>();
			// The overlay is a sibling at the item's local position, not a child, so neither one's
			// active state follows the other through the hierarchy.
			GameObject locked = Obj(itemName + " Locked", item.transform.localPosition.x, item.transform.localPosition.y, grid);
			locked.Picture("locked item", 1, 1);
			locked.Box(1, 1);
			locked.AddComponent<PlayAccessDenied>();
			item.AddComponent<PairedObject>().pariedObject = locked;
			items.Add(item);
		}
		// The grid shows the powerup can in the middle; the manager lists it first.
		unlockables.powerupCan = items[4];
		// The hats skip index 4, which holds the can.
		unlockables.hat1 = items[0];
		unlockables.hat2 = items[1];
		unlockables.hat3 = items[2];
		unlockables.hat4 = items[3];
		unlockables.hat5 = items[5];
		unlockables.hat6 = items[6];
		unlockables.hat7 = items[7];
		unlockables.hat8 = items[8];
		unlockables.gamesToUnlockPowerups = 3;
		unlockables.gamesToSpawnPowerupFirst = 2;
		unlockables.hat1Value = 10;
		unlockables.hat2Value = 20;
		unlockables.hat3Value = 30;
		unlockables.hat4Value = 40;
		unlockables.hat5Value = 50;
		unlockables.hat6Value = 60;
		unlockables.hat7Value = 80;
		unlockables.hat8Value = 100;

		var chestButton = chest.AddComponent<ToggleUnlockablesVisibility>();
		chestButton.unlockableGrid = grid;
		chestButton.logo = logo;

		GameObject highScoreAnimation = Obj("High Score Animation Object", 0, 0);
		highScoreAnimation.AddComponent<Animator>();

		var updater = Obj("StartScreenUIUpdater").AddComponent<StartScreenUIUpdater>();
		updater.dragon = dragon;
		updater.highScoreContainer = highScore;
		updater.previousScoreContainer = previousScore;
		updater.restartButton = restart;
		updater.coinStreakContainer = streak;
		updater.logo = logo;
		updater.treasureChest = chest;
		updater.soundToggleContainer = toggles;
		// This scene has one set of sound toggles, so Find by name reaches the buttons
		// SoundToggles just made.
		updater.musicButton = GameObject.Find("Music Button");
		updater.soundFXButton = GameObject.Find("SFX Button");
		updater.unlockablesGrid = grid;
		// "high score container" was first cached at 3 by 1 by Picture above, so this returns that
		// sprite; the low and medium containers are new and 1 by 1.
		updater.lowScoreConatiner = Image("low score container");
		updater.medScoreConatiner = Image("medium score container");
		updater.highScoreConatiner = Image("high score container");
	}

	/// <summary>
	/// A run.
	/// </summary>
	public static void Setup()
	{
		Common();

		// A smaller, heavier dragon than on the start screen: scale 0.18 makes the box 0.9 by 0.72
		// world units.
		GameObject dragon = Dragon("Baby Dragon", 0.18f, 2.5f);
		var coins = dragon.AddComponent<DestroyCoin>();
		coins.scoreValue = 1;
		coins.jackpotCoinValue = 5;
		coins.healthIncrement = 5;
		// Children at local x ±0.8, which the 0.18 scale brings to ±0.144 in world units.
		Obj("TrailParticles", -0.8f, 0, dragon).AddComponent<ParticleEmitter>();
		Obj("TrailParticlesRight", 0.8f, 0, dragon).AddComponent<ParticleEmitter>();
		var blinker = dragon.AddComponent<DragonBlinker>();
		blinker.blinkInterval = 0.1f;
		blinker.showInterval = 0.2f;
		var colors = dragon.AddComponent<DragonColorAnimator>();
		colors.colors = new Color32[] { new Color32(255, 215, 0, 255), new Color32(0, 255, 255, 255), new Color32(255, 0, 255, 255) };
		colors.colorInterval = 0.2f;

		// z 5 puts the background behind objects at z 0 as seen from the camera at z -10.
		GameObject parallax = Obj("Parallax Background", 0, 0, null, "ParallaxFollow", 5);
		parallax.Picture("background", 20, 12);
		parallax.Body(0);
		parallax.AddComponent<ParallaxMove>().speed = 0.01f;

		// Screen edges: ScreenBounds sizes and places them.
		GameObject sparks = Obj("Wall Sparks");
		sparks.AddComponent<ParticleSystem>();
		// The sparks template is passed to MakePrefab before the walls keep a reference to it.
		Engine.MakePrefab(sparks);
		GameObject top = Obj("Top Bounds").OnLayer(TopWallLayer);
		GameObject bottom = Obj("Bottom Bounds").OnLayer(BottomWallLayer);
		// Both walls get identical colliders and spark settings; only the top one gets
		// PlayDragonBounce below.
		foreach (GameObject wall in new[] { top, bottom }) {
			wall.Box(1, 1);
			wall.AddComponent<BounceEmitter>();
			var wallSparks = wall.AddComponent<GenericParticleEmitter>();
			wallSparks.colliderTags = new List<string> { "DangerBall", "Player" };
			wallSparks.particleEffect = sparks;
			wallSparks.secondsBeforeParticleDeath = 0.5f;
		}
		top.AddComponent<PlayDragonBounce>();
		// Stays on layer 0 and is a solid box, unlike the trigger objects around it.
		GameObject kill = Obj("Dragon Kill Bounds");
		kill.Box(1, 1);
		kill.AddComponent<BottomBounds>();
		GameObject boundary = Obj("Boundary").OnLayer(BoundaryLayer);
		// A 24 by 16 trigger reaches past the view: size 5 on a 1136 by 640 screen shows about
		// 17.75 by 10 world units.
		boundary.Box(24, 16, true);
		boundary.AddComponent<DestroyByBoundary>();
		GameObject streakEnd = Obj("Coin Streak End");
		streakEnd.Box(1, 1, true);
		streakEnd.AddComponent<CoinStreakEnd>();
		GameObject ballEnd = Obj("Danger Ball Destroy Collider");
		ballEnd.Box(0.05f, 10, true);
		ballEnd.AddComponent<DangerBallDestroyCollider>();

		GameObject controller = Obj("GameController", 0, 0, null, "GameController");
		controller.AddComponent<AudioSource>();
		var healthAlert = controller.AddComponent<AlertSFXManager>();
		healthAlert.alertClip = Sound("HealthWarning1");
		healthAlert.megaAlertClip = Sound("HealthWarningRush1");
		var game = controller.AddComponent<GameController>();
		game.player = dragon;
		game.exTwoStreak = 5;
		game.exFourStreak = 10;
		game.gameOverWait = 1;
		game.depleteCycle = 50;
		game.minDepleteCycle = 45;
		game.depleteCycleDecrease = 2;
		game.healthAlertPercentage = 0.25f;
		game.healthMegaAlertPercentage = 0.1f;
		// The colliders are fetched from objects built above, each holding exactly one
		// BoxCollider2D.
		game.coinStreakEndCollider = streakEnd.GetComponent<BoxCollider2D>();
		var bounds = controller.AddComponent<ScreenBounds>();
		bounds.topCollider = top.GetComponent<BoxCollider2D>();
		bounds.bottomCollider = bottom.GetComponent<BoxCollider2D>();
		bounds.bottomDragonKillCollider = kill.GetComponent<BoxCollider2D>();
		controller.AddComponent<PlayerStatsManager>();
		controller.AddComponent<TimeManager>();
		controller.AddComponent<DetectOrientationChange>();

		// The HUD: LayoutUI places it.
		GameObject pause = Obj("Play Pause Button", 0, 0, null, "PlayPauseButton").OnLayer(UILayer);
		pause.Picture("pause button", 0.9f, 0.9f);
		pause.Box(0.9f, 0.9f);
		var pauseButton = pause.AddComponent<PlayPauseButton>();
		pauseButton.playSprite = Image("play button");
		pauseButton.pauseSprite = Image("pause button");
		GameObject healthBar = Obj("Health Bar");
		healthBar.Picture("health loss", 5, 0.4f);
		healthBar.AddComponent<Healthbar>();
		healthBar.AddComponent<HealthbarAlertAnimator>();
		// The attributes component points at its own object.
		healthBar.AddComponent<HealthbarAttributes>().healthBar = healthBar;
		GameObject leftHP = Obj("Left HP Indicator", 0, 0, null, "HPAnimator");
		leftHP.AddComponent<Animator>();
		leftHP.AddComponent<HPAnimator>();
		GameObject rightHP = Obj("Right HP Indicator", 0, 0, null, "HPAnimator");
		rightHP.AddComponent<Animator>();
		rightHP.AddComponent<HPAnimator>();
		GameObject coinHolder = Obj("Coin Holder");
		coinHolder.Picture("coin holder x1", 3, 1);
		var holder = coinHolder.AddComponent<CoinHolderUpdater>();
		holder.exOneHolder = Image("coin holder x1");
		holder.exTwoHolder = Image("coin holder x2");
		holder.exFourHolder = Image("coin holder x4");
		Counter(coinHolder, "Coin Holder Counter", "Coin Holder Digits", 4);
		// The in-run streak display also gets a 3 by 2 trigger box.
		GameObject streak = StreakContainer("Coin Streak UI", "Coin Streak Digits", false, 0, 0);
		streak.Box(3, 2, true);
		GameObject powerupView = Obj("Powerup Accessory View", 0, 0, null, "PowerupAccessoryViewManager");
		// The icon renderer starts hidden, showing the unknown powerup sprite.
		powerupView.Picture("unknown powerup", 0.8f, 0.8f).enabled = false;
		var view = powerupView.AddComponent<PowerupAccessoryViewManager>();
		view.magnetSprite = Image("magnet icon");
		view.invertedSprite = Image("gravity flip icon");
		view.accelerateSprite = Image("speed boost icon");
		view.invinceSprite = Image("invincibility icon");
		view.blinkSprite = Image("blink icon");
		view.jackpotSprite = Image("jackpot icon");
		view.smallDragonSprite = Image("small dragon icon");
		view.unknownSprite = Image("unknown powerup");

		var layout = Obj("UILayoutManager").AddComponent<LayoutUI>();
		layout.playPauseButton = pause;
		layout.coinHolderObject = coinHolder;
		layout.coinStreakObject = streak;
		layout.healthBarObject = healthBar;
		layout.leftHPIndicator = leftHP;
		layout.rightHPIndicator = rightHP;
		layout.powerupAccessoryView = powerupView;
		var juicer = Obj("HUDJuicer").AddComponent<HUDJuicer>();
		juicer.healthBar = healthBar;
		juicer.scoreHolder = coinHolder;
		juicer.coinStreakHolder = streak;

		GameObject powerups = Obj("PowerupManager", 0, 0, null, "PowerupManager");
		powerups.AddComponent<AudioSource>();
		powerups.AddComponent<AlertSFXManager>().alertClip = Sound("PowerWarning1");
		var powerupManager = powerups.AddComponent<PowerupManager>();
		powerupManager.powerupPercentage = 0.7f;
		powerupManager.alertDuration = 2;

		// Emitters the scripts move to where something happens.
		Emitter("NewCoinExplode", "CoinExplode");
		Emitter("HitEmitter");
		Emitter("Powerup Explode");
		Emitter("Fireball Interaction Emitter");
		Emitter("Dragon Explode", "DragonExplode");
		Emitter("No Health Explode", "NoHealthExplode");
		Emitter("Bounce Particles", "BounceParticles");

		// The start screen that slides back in at game over.
		GameObject dummy = Obj("Start Screen Dummy HUD");
		// These copies reuse the start screen's names and, for the high score counter, its tag;
		// the parts at y 20 begin outside the view.
		GameObject dummyHighScore = Obj("Dummy High Score Container", 0, 20);
		dummyHighScore.Picture("high score container", 3, 1);
		Counter(dummyHighScore, "High Score Counter", "High Score Digits", 4);
		GameObject dummyStreak = StreakContainer("Dummy Coin Streak Container", "Dummy Coin Streak Digits", true, 0, 20);
		GameObject dummyPrevious = Obj("Dummy Previous Score Container", 0, 20);
		dummyPrevious.Picture("previous score container", 3, 1);
		Counter(dummyPrevious, "Previous Score Counter", "Dummy Previous Score Digits", 4);
		GameObject dummyChest = Obj("Dummy Treasure Chest", 0, 20);
		dummyChest.Picture("chest closed", 1.5f, 1.5f);
		GameObject dummyLogo = Obj("Dummy Logo", 0, 2.2f);
		dummyLogo.Picture("logo", 6, 2);
		GameObject dummyRestart = Obj("Dummy Restart Button");
		dummyRestart.Picture("restart button", 2.5f, 1.2f);
		GameObject dummyDragon = Obj("Dummy Dragon").Scaled(0.3f);
		dummyDragon.Picture("dragon_frame0", 1.4f, 1.1f);
		// Scale 0.3 with a 5 by 4 trigger box, 1.5 by 1.2 world units like the start-screen
		// dragon.
		dummyDragon.Box(5, 4, true);
		var dummyHUD = dummy.AddComponent<StartScreenDummyHUD>();
		dummyHUD.highScoreContainer = dummyHighScore;
		dummyHUD.highStreakContainer = dummyStreak;
		dummyHUD.previousScoreContainer = dummyPrevious;
		dummyHUD.treasureChest = dummyChest;
		// The only sound toggles in this scene, so a name search for their buttons here finds
		// these.
		dummyHUD.soundToggleContainer = SoundToggles(0, 0);
		dummyHUD.logo = dummyLogo;
		dummyHUD.restartButton = dummyRestart;
		dummyHUD.dummyDragon = dummyDragon;

		var transitioner = Obj("Game Over Transitioner").AddComponent<GameOverTransitioner>();
		transitioner.parallaxObject = parallax;
		transitioner.playPauseButton = pause;
		transitioner.healthBar = healthBar;
		transitioner.scoreContainer = coinHolder;
		transitioner.streakContainer = streak;
		transitioner.restartDelay = 0.5f;

		// Taps anywhere reach the touch pad, which lies nearest the camera.
		GameObject touchPad = Obj("TouchPad", 0, 0, null, null, -5).OnLayer(UILayer);
		touchPad.Box(40, 40, true);
		touchPad.AddComponent<TouchPad>().objectsToDeactiveOnPause = new[] { leftHP, rightHP };

		// Built last; each template is complete before MakePrefab receives it.
		Hazards();
		Pickups();
	}

	static GameObject Coin(GameObject parent, float x, float y)
	{
		// Layer 0 is set explicitly because a coin under a hazard would otherwise inherit
		// HazardLayer from its parent.
		GameObject coin = Obj("Coin", x, y, parent, "Coin").OnLayer(0);
		coin.Picture("coin", 0.5f, 0.5f);
		coin.Circle(0.25f, true);
		coin.Body(0);
		coin.AddComponent<MagnetizeToObject>().magneticScaleFactor = 30;
		return coin;
	}

	static GameObject Ball(GameObject parent, string name, bool body)
	{
		GameObject ball = Obj(name, 0, 0, parent, "DangerBall").OnLayer(HazardLayer);
		ball.Picture("danger ball", 0.8f, 0.8f);
		// Only the wave's ball is built without a body; that ball rides on the wave root's own
		// body.
		if (body) ball.Body(0);
		// A solid circle of radius 0.4 with a 0.35 trigger inside it.
		ball.Circle(0.4f);
		ball.Circle(0.35f, true);
		ball.AddComponent<FireballInteraction>();
		ball.AddComponent<Light>();
		ball.AddComponent<HazardColorSetup>();
		return ball;
	}

	static GameObject Prefab(string name)
	{
		// Template roots are on HazardLayer so their children inherit it.
		return Obj(name).OnLayer(HazardLayer);
	}

	static void Hazards()
	{
		GameObject converge = Prefab("ConvergeHazard");
		Ball(converge, "DangerBall", true);

		GameObject withCoin = Prefab("InvertedConvergeHazardWithCoin");
		// The coin is a child of the ball, 1.2 above it, so it moves with the ball.
		Coin(Ball(withCoin, "DangerBall", true), 0, 1.2f);
		GameObject withoutCoin = Prefab("InvertedConvergeHazard");
		Ball(withoutCoin, "DangerBall", true);

		GameObject block = Prefab("HazardWallBlock");
		Ball(block, "DangerBall", true);
		GameObject opening = Prefab("WallOpening");
		opening.Body(0);
		Coin(opening, 0, 0);

		GameObject oscillating = Prefab("OscillatingHazard");
		GameObject oscillatingBall = Ball(oscillating, "OscillatingDangerBall", true);
		oscillatingBall.AddComponent<ObjectMove>().speed = 2;
		GameObject anchor = Obj("SpringAnchor", 0, 2, oscillating);
		anchor.Body(0);
		// The ball is joined to an anchor 2 units above it.
		anchor.AddComponent<DistanceJoint2D>().connectedBody = oscillatingBall.GetComponent<Rigidbody2D>();
		// The coin sits 2 below the anchor and is paired with it.
		Coin(oscillating, 0, -2).AddComponent<PairedObject>().pariedObject = anchor;

		GameObject wave = Prefab("WaveHazard");
		wave.Body(0);
		var slider = wave.AddComponent<SliderJoint2D>();
		// The wave root slides from -2 to 2 along its joint.
		slider.limits = new JointTranslationLimits2D { min = -2, max = 2 };
		var oscillation = wave.AddComponent<SliderJointOscillation>();
		oscillation.minMotorSpeed = 2;
		oscillation.maxMotorSpeed = 5;
		Ball(wave, "DangerBall", false);

		var puzzles = Obj("HazardPuzzleManager", 0, 0, null, "HazardPuzzleManager");
		puzzles.AddComponent<HazardPuzzleManager>().hazardMovementForceScale = 200;
		// Each spawner field holds what MakePrefab returns, not the scene object built above.
		puzzles.AddComponent<HazardConvergeSpawner>().hazardPrefab = Engine.MakePrefab(converge);
		var inverted = puzzles.AddComponent<HazardInvertedConvergeSpawner>();
		inverted.hazardPrefabWithCoin = Engine.MakePrefab(withCoin);
		inverted.hazardPrefabWithoutCoin = Engine.MakePrefab(withoutCoin);
		var wall = puzzles.AddComponent<HazardWallSpawner>();
		wall.hazardWallBlock = Engine.MakePrefab(block);
		wall.wallOpeningPrefab = Engine.MakePrefab(opening);
		puzzles.AddComponent<OscillatingHazardSpawner>().hazardPrefab = Engine.MakePrefab(oscillating);
		puzzles.AddComponent<WaveHazardSpawner>().hazardPrefab = Engine.MakePrefab(wave);

		GameObject spawner = Obj("HazardSpawnManager", 0, 0, null, "HazardSpawnManager");
		var hazards = spawner.AddComponent<HazardSpawnManager>();
		hazards.startWait = 2;
		hazards.spawnWait = 2;
		hazards.hazardsBeforeBoss = 4;
		spawner.AddComponent<BossPuzzleSpawnManager>();
	}

	static void Pickups()
	{
		GameObject pickup = Obj("Powerup", 0, 0, null, "Powerup");
		pickup.Picture("powerup pickup", 0.8f, 0.8f);
		pickup.Circle(0.4f, true);
		pickup.Body(0);
		pickup.AddComponent<ObjectMove>().speed = 2;
		var interaction = pickup.AddComponent<PowerupInteraction>();
		// Points at the template itself.
		interaction.objectToDestroy = pickup;
		interaction.healthIncrement = 10;
		var powerupSpawner = Obj("Powerup Spawner").AddComponent<PowerupSpawner>();
		powerupSpawner.spawnedPowerup = Engine.MakePrefab(pickup);
		powerupSpawner.spawnXPosition = 10;
		powerupSpawner.initialDelay = 3;
		powerupSpawner.spawnWait = 8;

		GameObject jackpotCoin = Obj("Jackpot Coin", 0, 0, null, "JackpotCoin");
		jackpotCoin.Picture("coin", 0.5f, 0.5f);
		jackpotCoin.AddComponent<Light>();
		jackpotCoin.Body(0);
		jackpotCoin.Circle(0.25f, true);
		jackpotCoin.AddComponent<JackpotCoinColorSetup>();
		jackpotCoin.AddComponent<ObjectMove>().speed = 2;
		var jackpot = Obj("Jackpot Coin Spawner", 0, 0, null, "JackpotCoinSpawner").AddComponent<JackpotCoinSpawner>();
		jackpot.spawnedPrefab = Engine.MakePrefab(jackpotCoin);
		jackpot.secondsBetweenCoinSpawn = 0.3f;
	}
}
