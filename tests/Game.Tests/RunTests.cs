/*
 * Drives whole runs in the booted scene through GameController, DragonControl and scene objects
 * found by name or tag. Tests start with Play.Run and usually Play.HoldDragon, then move the game
 * forward with Play.Wait and read scores, PlayerPrefs, logged lines counted by Play.Count and
 * names listed by Play.Spawns. Screen positions are checked against corner, the camera's top-right
 * point in world space; -corner.x and -corner.y are used as the left and bottom edges. Coins and
 * danger balls come from prefabs held by the hazard spawners, placed by Spawn and Play.Coin.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A run through the host's "Setup" scene, and the rules it rests on.
	/// </summary>
	public class RunTests
	{
		static GameController Game { get { return Play.Get<GameController>("GameController"); } }

		/// <summary>
		/// A copy of one of the run's prefabs, placed at the given point.
		/// </summary>
		static GameObject Spawn(GameObject prefab, Vector3 position)
		{
			return (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
		}

		/// <summary>
		/// The wall spawner's opening prefab serves as a coin source; its copy holds a child named
		/// "Coin" that the missed-coin check looks for.
		/// </summary>
		static GameObject CoinPrefab { get { return Play.Get<HazardWallSpawner>("HazardPuzzleManager").wallOpeningPrefab; } }
		/// <summary>
		/// A copy of this prefab holds a child named "DangerBall", which the wall and removal tests
		/// move and check.
		/// </summary>
		static GameObject BallPrefab { get { return Play.Get<HazardConvergeSpawner>("HazardPuzzleManager").hazardPrefab; } }

		static void CollectCoins(int count)
		{
			for (int i = 0; i < count; i++) {
				// Each coin lands on the dragon and gets 0.05 s to be collected before the next,
				// so the streak rises one coin at a time.
				Play.Coin(Play.Dragon.transform.position);
				Play.Wait(0.05f);
			}
		}

		[Fact]
		public void ARunLaysOutTheHudPlacesTheDragonAndCollidersCountsTheGameAndStartsHazards()
		{
			Play.Run();
			List<string> spawned = Play.Spawns();

			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			// The pause button sits 0.75 in from the left and top edges and the coin holder 1.9 in
			// from the right. The dragon's collider starts 0.7 from the left edge.
			Assert.Equal(new Vector3(-corner.x + 0.75f, corner.y - 0.75f, 0), GameObject.Find("Play Pause Button").transform.position);
			Assert.Equal(new Vector3(corner.x - 1.9f, corner.y - 0.75f, 0), GameObject.Find("Coin Holder").transform.position);
			Bounds dragon = Play.Dragon.collider2D.bounds;
			Assert.Equal(-corner.x + dragon.size.x * 0.5f + 0.7f, dragon.center.x, 3);
			Assert.True(GameObject.Find("Top Bounds").collider2D.bounds.min.y >= corner.y - 0.001f);
			Assert.True(GameObject.Find("Dragon Kill Bounds").collider2D.bounds.max.y < -corner.y);
			Assert.True(GameObject.Find("Coin Streak End").collider2D.bounds.max.x <= -corner.x + 0.001f);
			// One game counted, as this is the first run since boot.
			Assert.Equal(1, PlayerPrefs.GetInt("DangerDragonGamesPlayed"));

			Play.HoldDragon();
			// 2.2 s of held play is enough for the hazard spawners to produce at least one copy.
			Play.Wait(2.2f);
			Assert.NotEmpty(spawned);
		}

		[Fact]
		public void ATapFlapsAgainstGravityWithSoundAndAnimationAndTheParallaxFollows()
		{
			Play.Run();
			GameObject parallax = GameObject.FindWithTag("ParallaxFollow");
			float parallaxY = parallax.transform.position.y;

			Play.Do("tap 600 300");
			// A tap sets upward speed above 7, plays Flap with one WingFlap sound, and the
			// parallax object rises within 0.2 s.
			Assert.True(Play.Dragon.rigidbody2D.velocity.y > 7);
			Assert.Equal("Flap", Play.Dragon.GetComponent<Animator>().currentState);
			Assert.Single(Engine.Output.FindAll(l => l.StartsWith("sound: WingFlap")));
			Play.Wait(0.2f);
			Assert.True(parallax.transform.position.y > parallaxY);

			// With inverted gravity the same tap pushes downward and gravityScale turns negative.
			Play.Dragon.GetComponent<DragonControl>().setUsesInvertedGravity(true);
			Play.Do("tap 600 300");
			Assert.True(Play.Dragon.rigidbody2D.velocity.y < -7);
			Assert.True(Play.Dragon.rigidbody2D.gravityScale < 0);
		}

		[Fact]
		public void HealthDrainsShowsOnTheBarAlertsWhenLowAndExplodesTheDragonAtZero()
		{
			Play.Run();
			Play.HoldDragon();
			// Health starts at 100 and has lost 1 after just over a second.
			Play.Wait(1.05f);
			Assert.Equal(99, Game.currentHealth);
			Assert.Equal(0.01f, GameObject.Find("Health Bar").transform.localScale.x, 3);

			// Warnings go by threshold: 25 plays HealthWarning1 and 10 plays the rush sound and
			// turns on the mega alert.
			Game.currentHealth = 25;
			Play.Wait(0.1f);
			Assert.Equal(1, Play.Count("sound: HealthWarning1"));
			Game.currentHealth = 10;
			Play.Wait(0.1f);
			Assert.Equal(1, Play.Count("sound: HealthWarningRush1"));
			Assert.True(Play.Get<HealthbarAlertAnimator>("Health Bar").useMegaAlert);

			GameObject dragon = Play.Dragon;
			// At 1, the next drain within 1.1 s kills the dragon, with one no-health explosion and
			// one death sound.
			Game.currentHealth = 1;
			Play.Wait(1.1f);
			Assert.True(dragon.GetComponent<DragonControl>().isDying);
			Assert.Equal(1, GameObject.FindWithTag("NoHealthExplode").particleEmitter.emitCount);
			Assert.Equal(1, Play.Count("sound: Death.V2"));
		}

		[Fact]
		public void CoinsGiveHealthScoreAndStreakWithMultipliersAndAreSaved()
		{
			Play.Run();
			Play.HoldDragon();
			Game.currentHealth = 50;
			// Five coins raise health from 50 to 75, 5 each. The fifth coin still scores 1 and
			// plays X2.
			CollectCoins(5);
			Assert.Equal(75, Game.currentHealth);
			Assert.Equal(5, Game.score);
			Assert.Equal(5, Game.currentStreak);
			Assert.Equal(1, Play.Count("sound: X2.1"));
			// The multiplier comes from the streak before the coin. Coin 6 (streak 5) scores 2 for
			// 7, coins 7 to 10 add 2 each for 15, and the tenth plays X4.
			CollectCoins(1);
			Assert.Equal(7, Game.score);
			Assert.Equal("coin holder x2", Play.Get<SpriteRenderer>("Coin Holder").sprite.name);
			Assert.True(Play.Get<SpriteRenderer>("Coin Streak Banner").enabled);
			CollectCoins(4);
			Assert.Equal(1, Play.Count("sound: X4.1"));
			Assert.Equal(4, Game.scoreMultiplierForCurrentStreak());

			GameObject jackpot = Play.Get<JackpotCoinSpawner>("Jackpot Coin Spawner").spawnedPrefab;
			Spawn(jackpot, Play.Dragon.transform.position);
			Play.Wait(0.05f);
			// At streak 10 (multiplier 4) the jackpot coin adds 20 and leaves the streak at 10.
			Assert.Equal(15 + 20, Game.score);
			Assert.Equal(10, Game.currentStreak);

			// Both scores hold the run's 35. Coins collected counts the ten plain coins but not
			// the jackpot coin.
			Assert.Equal(35, PlayerPrefs.GetInt("BabyDragonHighScore"));
			Assert.Equal(35, PlayerPrefs.GetInt("BabyDragonPreviousScore"));
			Assert.Equal(10, PlayerPrefs.GetInt("DangerDragonHighStreak"));
			Assert.Equal(10, PlayerPrefs.GetInt("DangerDragonCoinsCollected"));

			// A coin that gets past the dragon ends the streak and is removed once fully past.
			Bounds end = GameObject.Find("Coin Streak End").collider2D.bounds;
			// Starts 0.3 right of the streak end moving left at 4, so within 1 s it crosses the
			// end.
			GameObject missed = Spawn(CoinPrefab, new Vector3(end.max.x + 0.3f, 0, 0));
			missed.rigidbody2D.velocity = new Vector2(-4, 0);
			Play.Wait(1f);
			Assert.Equal(0, Game.currentStreak);
			// Transform.Find gives null once the Coin child is gone, and Assert.False reads that
			// as false.
			Assert.False(missed.transform.Find("Coin"));
		}

		[Fact]
		public void TheScreensWallsHoldTheFlappingDragonAndADangerBallOnTheScreen()
		{
			Play.Run();
			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			// The ball starts 1 above the bottom edge moving down at 8, and the bottom wall must
			// keep it at or above -corner.y.
			GameObject ball = Spawn(BallPrefab, new Vector3(0, -corner.y + 1, 0)).transform.Find("DangerBall").gameObject;
			ball.rigidbody2D.velocity = new Vector2(0, -8);
			float highest = float.MinValue;
			// Twelve taps 0.15 s apart drive the dragon up; only its highest top edge is kept.
			for (int i = 0; i < 12; i++) {
				Play.Do("tap 600 300");
				Play.Wait(0.15f);
				highest = System.Math.Max(highest, Play.Dragon.collider2D.bounds.max.y);
			}
			// The dragon reaches the top wall, past the pause button, and goes no further.
			Assert.InRange(highest, corner.y - 0.05f, corner.y + 0.001f);
			Assert.True(Play.Count("sound: DragonBounce.V1") > 0);
			Assert.False(Play.Dragon.GetComponent<DragonControl>().isDying);
			Assert.True(ball.collider2D.bounds.min.y >= -corner.y - 0.001f);
		}

		[Fact]
		public void DangerBallsThatPassScoreAndWhateverLeavesTheScreenIsRemoved()
		{
			Play.Run();
			Play.HoldDragon();
			var oscillating = Play.Get<OscillatingHazardSpawner>("HazardPuzzleManager").hazardPrefab;
			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			// The oscillating ball starts 0.5 right of the left edge moving left and scores 1 as
			// it passes. The plain ball starts 0.5 beyond the right edge moving right.
			GameObject passing = Spawn(oscillating, new Vector3(-corner.x + 0.5f, -3, 0));
			GameObject ball = passing.transform.Find("OscillatingDangerBall").gameObject;
			ball.rigidbody2D.velocity = new Vector2(-4, 0);
			GameObject leaving = Spawn(BallPrefab, new Vector3(corner.x + 0.5f, 0, 0));
			GameObject leavingBall = leaving.transform.Find("DangerBall").gameObject;
			leavingBall.rigidbody2D.velocity = new Vector2(6, 0);

			Play.Wait(1.5f);
			Assert.Equal(1, Game.score);
			// A destroyed Unity object compares as false, so these show both balls were removed.
			Assert.False(ball);
			Assert.False(leavingBall);
		}

		[Fact]
		public void ADangerBallKillsTheDragonWhichFallsSpinsAndIsRemoved()
		{
			Play.Run();
			// A magnet is enabled first so the death can be shown to end it.
			Play.Get<PowerupManager>("PowerupManager").requestedPowerupType = typeof(AssemblyCSharp.CoinMagnetPowerup);
			Play.Get<PowerupManager>("PowerupManager").enablePowerupForObject(Play.Dragon);
			GameObject dragon = Play.Dragon;
			// A ball on the dragon kills it within 0.05 s: the body turns kinematic and death
			// sound, vibration and death event are each logged once.
			Spawn(BallPrefab, dragon.transform.position);
			Play.Wait(0.05f);

			Assert.True(dragon.GetComponent<DragonControl>().isDying);
			Assert.True(dragon.rigidbody2D.isKinematic);
			Assert.Null(Play.Get<PowerupManager>("PowerupManager").dragonPowerup());
			Assert.Equal(1, Play.Count("sound: Death.V2"));
			Assert.Equal(1, Play.Count("vibrate"));
			Assert.Equal(1, Play.Count("facebook event: Dragon Death"));
			// By 0.8 s the dragon is below y 0 and turned, and by 1.1 s it is destroyed.
			Play.Wait(0.8f);
			Assert.True(dragon.transform.position.y < 0);
			Assert.NotEqual(0f, dragon.transform.eulerAngles.z);
			Play.Wait(0.3f);
			Assert.False(dragon);
		}

		[Fact]
		public void GameOverClearsTheScreenSlidesTheHudOutBringsTheStartScreenInAndLoadsIt()
		{
			Play.Run();
			Play.HoldDragon();
			CollectCoins(3);
			// A ball at (3, 3) shows that killDragon clears danger balls within 0.6 s, with one
			// hit emission.
			Spawn(BallPrefab, new Vector3(3, 3, 0));
			Play.Dragon.GetComponent<DragonControl>().killDragon();
			Play.Wait(0.6f);
			Assert.Empty(GameObject.FindGameObjectsWithTag("DangerBall"));
			Assert.Equal(1, GameObject.Find("HitEmitter").particleEmitter.emitCount);

			// At 3.1 s the pause button is past the left edge and the high score container sits
			// 1.9 in. Digit place 3 shows 3 for the three coins, and the banner ad is showing.
			Play.Wait(2.5f);
			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			Assert.True(GameObject.Find("Play Pause Button").transform.position.x < -corner.x);
			Assert.Equal(-corner.x + 1.9f, GameObject.Find("Dummy High Score Container").transform.position.x, 2);
			CounterUI best = GameObject.FindWithTag("High Score Digits").GetComponent<CounterUI>();
			Assert.Equal("digit3", best.places[3].sprite.name);
			Assert.True(Play.Get<AdMobBannerPlugin>("AdMob Camera").isShowing);

			// By 3.7 s GameOver is loaded and the interstitial countdown reads 4, with no errors
			// logged.
			Play.Wait(0.6f);
			Assert.Equal("GameOver", Engine.LoadedLevel);
			Assert.Equal(4, PlayerPrefs.GetInt("AdMobCountdownForInterstitial"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void MultiplierHealthAndDrainRules()
		{
			Play.Run();
			Play.HoldDragon();
			GameController game = Game;
			var multipliers = new List<int>();
			// Streaks 4, 5, 9, 10 and 50 give 1, 2, 2, 4, 4: 1 below 5, 2 from 5 to 9 and 4 from
			// 10 up.
			foreach (int streak in new[] { 4, 5, 9, 10, 50 }) {
				game.currentStreak = streak;
				multipliers.Add(game.scoreMultiplierForCurrentStreak());
			}
			Assert.Equal(new[] { 1, 2, 2, 4, 4 }, multipliers);

			game.currentHealth = 98;
			// 98 + 5 is capped at 100.
			game.incrementHealth(5);
			Assert.Equal(100, game.currentHealth);

			Play.Wait(10f);
			Assert.Equal(44f, game.depleteCycle);

			game.currentHealth = 50;
			// Invincibility stops the drain: health stays at 50 through 2 s.
			Play.Get<PowerupManager>("PowerupManager").requestedPowerupType = typeof(AssemblyCSharp.InvincibilityPowerup);
			Play.Get<PowerupManager>("PowerupManager").enablePowerupForObject(Play.Dragon);
			Play.Wait(2f);
			Assert.Equal(50, game.currentHealth);
		}

		[Fact]
		public void AMagnetKeepsTheStreakAndADyingDragonCollectsNothingAndExplodesOnce()
		{
			Play.Run();
			Play.HoldDragon();
			CollectCoins(2);
			var powerups = Play.Get<PowerupManager>("PowerupManager");
			powerups.requestedPowerupType = typeof(AssemblyCSharp.CoinMagnetPowerup);
			powerups.enablePowerupForObject(Play.Dragon);
			// With the dragon at y 4.6 and the coin at y -4.9 on the streak end, the active magnet
			// keeps the streak at 2.
			Play.Dragon.transform.position = new Vector3(Play.Dragon.transform.position.x, 4.6f, 0);
			Bounds end = GameObject.Find("Coin Streak End").collider2D.bounds;
			Play.Coin(new Vector3(end.center.x, -4.9f, 0));
			Play.Wait(0.1f);
			Assert.Equal(2, Game.currentStreak);

			// After reset the magnet is gone, and a coin at the streak end ends the streak.
			powerups.reset();
			Play.Coin(new Vector3(end.center.x, 0, 0));
			Play.Wait(0.1f);
			Assert.Equal(0, Game.currentStreak);

			var control = Play.Dragon.GetComponent<DragonControl>();
			// Repeated and mixed explode calls give one DragonExplode emission, no NoHealthExplode
			// and one death sound; the dying dragon's coin leaves the score at 2.
			control.explode();
			control.explode();
			control.NoHealthExplode();
			CollectCoins(1);
			Assert.Equal(2, Game.score);
			Assert.Equal(1, GameObject.FindWithTag("DragonExplode").particleEmitter.emitCount);
			Assert.Equal(0, GameObject.FindWithTag("NoHealthExplode").particleEmitter.emitCount);
			Assert.Equal(1, Play.Count("sound: Death.V2"));
		}

		[Fact]
		public void BossesStopWithTheSpawnManagerTheSecondLapWallKeepsItsEdgesClosedAndAWallOpensWhereAsked()
		{
			Play.Run();
			Play.HoldDragon();
			var spawned = new List<GameObject>();
			Engine.Instantiated += copy => spawned.Add(copy);
			var puzzles = Play.Get<HazardPuzzleManager>("HazardPuzzleManager");
			// Forty second-lap walls make 200 copies, five per wall, and the first and last of
			// each five are always blocks.
			for (int i = 0; i < 40; i++) puzzles.spawnSecondLapHazardWall();
			Assert.Equal(200, spawned.Count);
			for (int wall = 0; wall < 40; wall++) {
				Assert.Equal("HazardWallBlock(Clone)", spawned[wall * 5].name);
				Assert.Equal("HazardWallBlock(Clone)", spawned[wall * 5 + 4].name);
			}
			for (int slot = 0; slot < 5; slot++) {
				// Each wall after the first 200 copies takes five slots, so the opening at slot s
				// is copy 200 + 5s + s.
				Play.Get<HazardWallSpawner>("HazardPuzzleManager").spawnWithOpeningIndex(slot);
				Assert.Equal("WallOpening(Clone)", spawned[200 + slot * 5 + slot].name);
			}

			spawned.ForEach(Object.Destroy);
			spawned.Clear();
			var bosses = Play.Get<BossPuzzleSpawnManager>("HazardSpawnManager");
			// Once spawning is stopped, boss puzzle 8 produces no copies in 2 s.
			Play.Get<HazardSpawnManager>("HazardSpawnManager").stopSpawning();
			bosses.spawnBossPuzzleForIndex(8);
			Play.Wait(2f);
			Assert.Empty(spawned);
		}

		[Fact]
		public void StatsKeepOnlyABetterScoreOrStreak()
		{
			Play.Run();
			var stats = Play.Get<PlayerStatsManager>("GameController");
			// A lower score or streak after a higher one is ignored, 12 and 6 stay, while the
			// previous score is stored as given.
			stats.setScore(12);
			stats.setScore(7);
			stats.setStreak(6);
			stats.setStreak(2);
			stats.setPreviousScore(7);
			Assert.Equal(12, stats.getHighScore());
			Assert.Equal(6, stats.getHighStreak());
			Assert.Equal(7, stats.getPreviousScore());
		}
	}
}
