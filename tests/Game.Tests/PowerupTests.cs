/*
 * Exercises the pickup path from a spawned pickup to PowerupManager and on to each powerup's
 * visible effect and its end. RunAndPick starts a held run, shields the dragon from hazards and
 * calls Pick, which sets requestedPowerupType and drops a copy of the spawner's pickup prefab on
 * the dragon so the manager enables that type. Tests then advance game time with Play.Wait and
 * read the manager, the dragon, the accessory icon and logged lines. Pick can run again during a
 * powerup to replace it. Some tests call JackpotPowerup or enablePowerupForObject directly
 * instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Pickups enable powerups and powerdowns through PowerupManager as the run joins it.
	/// </summary>
	public class PowerupTests
	{
		/// <summary>
		/// Looked up through Play.Get on every access rather than stored in a field.
		/// </summary>
		static PowerupManager Manager { get { return Play.Get<PowerupManager>("PowerupManager"); } }

		/// <summary>
		/// Starts a held run and has the dragon touch a pickup that gives the requested type.
		/// </summary>
		static GameObject RunAndPick(Type powerupType)
		{
			Play.Run();
			Play.HoldDragon();
			// The player layer plus the ignored player–hazard collisions mean hazards spawned
			// during the run cannot end it while a powerup is being measured.
			Play.Dragon.layer = Build.PlayerLayer;
			Physics2D.IgnoreLayerCollision(Build.PlayerLayer, Build.HazardLayer);
			Pick(powerupType);
			return Play.Dragon;
		}

		static void Pick(Type powerupType)
		{
			// The request must be set before the pickup copy exists, because touching the pickup
			// is what makes the manager read it.
			Manager.requestedPowerupType = powerupType;
			GameObject pickup = Play.Get<PowerupSpawner>("Powerup Spawner").spawnedPowerup;
			// The copy is placed on the dragon so the two overlap at once; the 0.05 s wait lets
			// that contact be handled before the caller checks anything.
			UnityEngine.Object.Instantiate(pickup, Play.Dragon.transform.position, Quaternion.identity);
			Play.Wait(0.05f);
		}

		[Fact]
		public void CoinMagnetPullsCoinsInAndLetsGoAfter()
		{
			GameObject dragon = RunAndPick(typeof(CoinMagnetPowerup));
			Assert.IsType<CoinMagnetPowerup>(Manager.dragonPowerup());
			Assert.Equal("magnet icon", Play.Get<SpriteRenderer>("Powerup Accessory View").sprite.name);
			Assert.Equal(1, Play.Count("facebook event: Powerup Received = 1 {Powerup Name: Coin Magnet}"));
			// The near coin is about 4.5 units away and gets pulled in and scored. The far one at
			// 9 units is left alone, so the score is exactly 1.
			Play.Coin(dragon.transform.position + new Vector3(4, 2, 0));
			GameObject far = Play.Coin(dragon.transform.position + new Vector3(9, 0, 0));
			Play.Wait(0.5f);
			Assert.Equal(1, Play.Get<GameController>("GameController").score);

			Play.Wait(5f);
			Assert.Null(Manager.dragonPowerup());
			// After the 5 s the magnet is off, so a coin moved to 3 units stays put to two
			// decimals instead of being drawn in.
			far.transform.position = dragon.transform.position + new Vector3(3, 0, 0);
			Play.Wait(0.5f);
			Assert.Equal(dragon.transform.position.x + 3, far.transform.position.x, 2);
		}

		[Fact]
		public void InvincibilityChangesLayerAnimationColourAndFlapUntilItEnds()
		{
			GameObject dragon = RunAndPick(typeof(InvincibilityPowerup));
			var colors = new HashSet<string>();
			// Samples the colour 20 times, 0.05 s apart. More than one distinct string shows that
			// the colour changes while invincible.
			for (int i = 0; i < 20; i++) {
				Play.Wait(0.05f);
				colors.Add(dragon.renderer.material.color.ToString());
			}
			Assert.Equal(Build.InvincibleLayer, dragon.layer);
			Assert.Equal("Invince", dragon.GetComponent<Animator>().currentState);
			Assert.True(colors.Count > 1);
			Play.Do("tap 600 300");
			Assert.Equal("FlapInvince", dragon.GetComponent<Animator>().currentState);
			dragon.rigidbody2D.isKinematic = true;

			Play.Wait(5f);
			Assert.Equal(Build.PlayerLayer, dragon.layer);
			Assert.Equal("Idle", dragon.GetComponent<Animator>().currentState);
			Assert.Equal(Color.white.ToString(), dragon.GetComponent<SpriteRenderer>().color.ToString());
		}

		[Fact]
		public void SmallDragonShrinksAndGrowsBack()
		{
			GameObject dragon = RunAndPick(typeof(SmallDragonPowerup));
			Play.Wait(0.6f);
			Assert.Equal(0.12f, dragon.transform.localScale.x, 3);
			Play.Wait(5f);
			Assert.Equal(0.18f, dragon.transform.localScale.x, 3);
		}

		[Fact]
		public void GravityFlipTurnsTheDragonGravityFlapAndCollidersWithSlowMotion()
		{
			GameObject dragon = RunAndPick(typeof(InvertedPhysicsPowerup));
			// Gravity flip opens in slow motion at 0.25. Top and bottom walls swap layers and the
			// kill bounds move above y 5. By 1.2 s time runs at 1, and 0.5 s later the sprite's y
			// scale is -0.18, flipped.
			Assert.Equal(0.25f, Time.timeScale);
			Assert.Equal(Build.BottomWallLayer, GameObject.Find("Top Bounds").layer);
			Assert.Equal(Build.TopWallLayer, GameObject.Find("Bottom Bounds").layer);
			Assert.True(GameObject.Find("Dragon Kill Bounds").collider2D.bounds.min.y > 5);
			Assert.True(dragon.rigidbody2D.gravityScale < 0);
			Play.Wait(1.2f);
			Assert.Equal(1f, Time.timeScale);
			Play.Wait(0.5f);
			Assert.Equal(-0.18f, dragon.transform.localScale.y, 3);

			// After the remaining 6.5 s, scale, gravity sign, wall layers and kill bounds (below y
			// -5) are all back.
			Play.Wait(6.5f);
			Assert.Equal(0.18f, dragon.transform.localScale.y, 3);
			Assert.True(dragon.rigidbody2D.gravityScale > 0);
			Assert.Equal(Build.TopWallLayer, GameObject.Find("Top Bounds").layer);
			Assert.True(GameObject.Find("Dragon Kill Bounds").collider2D.bounds.max.y < -5);
		}

		[Fact]
		public void BlinkHidesAndShowsTheDragonAndItsTrailsUntilItEnds()
		{
			GameObject dragon = RunAndPick(typeof(BlinkPowerup));
			var seen = new HashSet<bool>();
			var emitting = new HashSet<bool>();
			// 30 samples over 1.5 s; seeing both true and false for the renderer and for the trail
			// emitter shows they are switched on and off.
			for (int i = 0; i < 30; i++) {
				Play.Wait(0.05f);
				seen.Add(dragon.GetComponent<SpriteRenderer>().enabled);
				emitting.Add(dragon.transform.Find("TrailParticles").GetComponent<ParticleEmitter>().emit);
			}
			Assert.Equal(2, seen.Count);
			Assert.Equal(2, emitting.Count);
			Play.Wait(5f);
			Assert.True(dragon.GetComponent<SpriteRenderer>().enabled);
			Assert.True(dragon.transform.Find("TrailParticlesRight").GetComponent<ParticleEmitter>().emit);
		}

		[Fact]
		public void SpeedBoostRunsTimeFastAfterAShortSlowMotionAndNormalAfter()
		{
			RunAndPick(typeof(AcceleratePowerup));
			// Speed boost opens at half speed, is logged as a powerdown, then runs at 1.5 from 0.6
			// s until it ends and time returns to 1.
			Assert.Equal(0.5f, Time.timeScale);
			Assert.Equal(1, Play.Count("facebook event: Powerdown Received = 1 {Powerdown Name: Speed Boost}"));
			Play.Wait(0.6f);
			Assert.Equal(1.5f, Time.timeScale);
			Play.Wait(7f);
			Assert.Null(Manager.dragonPowerup());
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void JackpotSpawnsJackpotCoinsUntilDisabled()
		{
			Play.Run();
			Play.HoldDragon();
			List<string> spawned = Play.Spawns();
			// Built and enabled directly with the dragon and a 5 s length, bypassing the manager
			// and pickup.
			var jackpot = new JackpotPowerup(Play.Dragon, 5f);
			jackpot.enable();
			Play.Wait(1f);
			Assert.True(spawned.FindAll(n => n == "Jackpot Coin(Clone)").Count >= 3);
			jackpot.disable();
			// The list is cleared only after a further 0.5 s, so only spawns from the last second
			// are checked for jackpot coins.
			Play.Wait(0.5f);
			spawned.Clear();
			Play.Wait(1f);
			Assert.DoesNotContain("Jackpot Coin(Clone)", spawned);
		}

		[Fact]
		public void TheRollPicksFromTheListItsPercentageSaysAndARequestIsUsedOnce()
		{
			Play.Run();
			Play.HoldDragon();
			var powerups = new List<Type> { typeof(CoinMagnetPowerup), typeof(InvincibilityPowerup), typeof(SmallDragonPowerup) };
			PowerupManager manager = Manager;
			// With powerupPercentage 1 every roll comes from the listed three and with -1 none do,
			// except that a pending request wins once. Blink is taken first, then the same request
			// is not reused.
			manager.powerupPercentage = 1;
			manager.requestedPowerupType = typeof(BlinkPowerup);
			manager.enablePowerupForObject(Play.Dragon);
			Assert.IsType<BlinkPowerup>(manager.dragonPowerup());
			for (int i = 0; i < 10; i++) {
				manager.enablePowerupForObject(Play.Dragon);
				Assert.Contains(manager.dragonPowerup().GetType(), powerups);
			}
			manager.powerupPercentage = -1;
			for (int i = 0; i < 10; i++) {
				manager.enablePowerupForObject(Play.Dragon);
				Assert.DoesNotContain(manager.dragonPowerup().GetType(), powerups);
			}
			// A requested JackpotPowerup leaves dragonPowerup null after enabling.
			manager.requestedPowerupType = typeof(JackpotPowerup);
			manager.enablePowerupForObject(Play.Dragon);
			Assert.Null(manager.dragonPowerup());
		}

		[Fact]
		public void ANewPickupEndsTheOldOneAndRestartsTheTimeWithAWarningAtTheEnd()
		{
			GameObject dragon = RunAndPick(typeof(InvincibilityPowerup));
			Play.Wait(3.5f);
			// Invincibility's warning has sounded once by 3.5 s. The new pickup undoes
			// invincibility's layer, swaps the icon and stops the manager's audio.
			Assert.Equal(1, Play.Count("sound: PowerWarning1"));
			Pick(typeof(SmallDragonPowerup));
			Assert.Equal(Build.PlayerLayer, dragon.layer);
			Assert.Equal("small dragon icon", Play.Get<SpriteRenderer>("Powerup Accessory View").sprite.name);
			Assert.False(Play.Get<AudioSource>("PowerupManager").isPlaying);

			var icon = Play.Get<SpriteRenderer>("Powerup Accessory View");
			// The icon stays lit for 0.8 s after the new pickup, with no blinking yet.
			for (int i = 0; i < 16; i++) {
				Play.Wait(0.05f);
				Assert.True(icon.enabled);
			}
			// Counting Pick's 0.05 s, the second warning falls between 2.85 s and 3.25 s after the
			// new pickup. The powerup is still on at 4.85 s and gone by 5.25 s, so its full time
			// restarted.
			Play.Wait(2f);
			Assert.Equal(1, Play.Count("sound: PowerWarning1"));
			Play.Wait(0.4f);
			Assert.Equal(2, Play.Count("sound: PowerWarning1"));
			Play.Wait(1.6f);
			Assert.IsType<SmallDragonPowerup>(Manager.dragonPowerup());
			Play.Wait(0.4f);
			Assert.Null(Manager.dragonPowerup());
			Assert.False(Play.Get<SpriteRenderer>("Powerup Accessory View").enabled);
		}

		[Fact]
		public void ThePowerupEndsWhenTheDragonIsGone()
		{
			GameObject dragon = RunAndPick(typeof(CoinMagnetPowerup));
			// Destroying the dragon ends the powerup and hides the icon within 0.1 s.
			UnityEngine.Object.Destroy(dragon);
			Play.Wait(0.1f);
			Assert.Null(Manager.dragonPowerup());
			Assert.False(Play.Get<SpriteRenderer>("Powerup Accessory View").enabled);
		}

		[Fact]
		public void PickupsSpawnOnlyOncePowerupsAreUnlocked()
		{
			Play.Run();
			Play.HoldDragon();
			List<string> spawned = Play.Spawns();
			Play.Wait(4f);
			Assert.DoesNotContain("Powerup(Clone)", spawned);

			// A temporary prefs file with one tab-separated line, key, type and value, is booted
			// so the restarted run has powerups unlocked. Before that, 4 s of play spawn no
			// pickup.
			string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			File.WriteAllText(prefs, "PowerupsAreUnlocked\tint\t1\n");
			Play.Boot(prefs);
			Play.Do("tap Restart");
			Play.Wait(1.6f);
			Play.HoldDragon();
			spawned = Play.Spawns();
			Play.Wait(4f);
			Assert.Contains("Powerup(Clone)", spawned);
		}
	}
}
