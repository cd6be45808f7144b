/*
 * Checks small components, in the booted scenes where they are placed and on bare bodies made by
 * Body where they are not. Each test places objects, waits a short game time so Start and physics
 * contacts run, and then reads velocities, emit counts, logged sounds and the names from
 * Play.Spawns. Engine.MakePrefab turns a bare object into a prefab these components can copy, so
 * its copies appear as "<name>(Clone)".
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The small behaviours, in the host's scenes where they are used and in a small scene
	/// of a test's own where they are not.
	/// </summary>
	public class SmallBehaviourTests
	{
		/// <summary>
		/// Gravity scale 0 keeps a body where it is placed unless a component moves it; the tag is
		/// set only when one is given, and trigger chooses trigger or solid.
		/// </summary>
		static GameObject Body(string name, Vector3 position, string tag = null, bool trigger = false)
		{
			var go = new GameObject(name);
			if (tag != null) go.tag = tag;
			go.transform.position = position;
			go.AddComponent<Rigidbody2D>().gravityScale = 0;
			go.AddComponent<BoxCollider2D>().isTrigger = trigger;
			return go;
		}

		[Fact]
		public void ButtonsAnimateAndLockedItemsRefuseAtMostEveryThirdOfASecond()
		{
			Play.Boot();
			// Tapping Restart adds a JuiceboxHelper, and the button's scale is back to one 0.2 s
			// later.
			Play.Do("tap Restart");
			Assert.NotNull(GameObject.Find("Restart").GetComponent<JuiceboxHelper>());
			Play.Wait(0.2f);
			Assert.Equal(Vector3.one, GameObject.Find("Restart").transform.localScale);

			Play.Boot();
			// Two quick taps on a locked hat give one denied sound; a third tap 0.3 s later gives
			// another.
			Play.Do("tap Hat 3 Locked");
			Play.Do("tap Hat 3 Locked");
			Assert.Equal(1, Play.Count("sound: AccessDenied.V2"));
			Play.Wait(0.3f);
			Play.Do("tap Hat 3 Locked");
			Assert.Equal(2, Play.Count("sound: AccessDenied.V2"));
		}

		[Fact]
		public void WallsBounceTheDragonAndBallsWithSoundSparksAndParticles()
		{
			Play.Run();
			List<string> spawned = Play.Spawns();
			Play.HoldDragon();
			Play.Dragon.layer = Build.PlayerLayer;
			// The dragon at the top wall and a ball at the bottom wall each bounce once with their
			// own sound. Together they leave two spark copies, gone within 0.6 s.
			Play.Dragon.transform.position = GameObject.Find("Top Bounds").collider2D.bounds.center;
			Object.Instantiate(Play.Get<HazardConvergeSpawner>("HazardPuzzleManager").hazardPrefab, GameObject.Find("Bottom Bounds").collider2D.bounds.center, Quaternion.identity);
			Play.Wait(0.05f);
			Assert.Equal(1, Play.Count("sound: DragonBounce.V1"));
			Assert.Equal(1, Play.Count("sound: WallBounce1"));
			Assert.Equal(1, GameObject.FindWithTag("BounceParticles").particleEmitter.emitCount);
			Assert.Equal(2, spawned.FindAll(n => n == "Wall Sparks(Clone)").Count);
			Play.Wait(0.6f);
			Assert.Null(GameObject.Find("Wall Sparks(Clone)"));
		}

		[Fact]
		public void TriggersDestroyDropNearMissAndResetThePlayer()
		{
			Play.Run();
			Play.HoldDragon();
			List<string> spawned = Play.Spawns();
			GameObject sparks = new GameObject("Sparks");
			Engine.MakePrefab(sparks);
			GameObject destroyer = Body("Destroyer", new Vector3(0, 20, 0), null, true);
			destroyer.AddComponent<DragonDestroy>().sparksBalls = sparks;
			GameObject drop = Body("Drop Zone", new Vector3(3, 20, 0), null, true);
			drop.AddComponent<SuccessfulDrop>();
			GameObject dropParticles = new GameObject("Drop Particles");
			dropParticles.tag = "DropParticles";
			dropParticles.AddComponent<ParticleEmitter>();
			GameObject near = Body("Near Miss", new Vector3(-3, 20, 0), null, true);
			near.AddComponent<NearMiss>().nearMissGraphic = sparks;
			GameObject reset = Body("Resetting", new Vector3(6, 20, 0));
			reset.AddComponent<PlayerReset>();
			// This wait lets each component's Start run before anything overlaps it. The reset
			// body is moved only afterwards and is expected back at (6, 20).
			Play.Wait(0.05f);

			// Doomed overlaps the destroyer; Dropped and Kept both overlap the drop zone, but only
			// the Dropped tag is removed. Passing moves up through the near-miss trigger as a
			// Player.
			GameObject doomed = Body("Doomed", new Vector3(0, 20, 0));
			GameObject dropped = Body("Dropped Thing", new Vector3(3, 20, 0), "Dropped");
			GameObject kept = Body("Kept Thing", new Vector3(3, 20 - 0.2f, 0));
			GameObject passing = Body("Passing", new Vector3(-3, 20, 0), "Player");
			passing.rigidbody2D.velocity = new Vector2(0, 20);
			reset.transform.position = new Vector3(6, 25, 0);
			Body("Ball", new Vector3(6, 25, 0), "DangerBall");
			Play.Wait(0.3f);

			Assert.False(doomed);
			Assert.False(dropped);
			Assert.True(kept);
			Assert.Equal(new Vector3(3, 20, 0), dropParticles.transform.position);
			Assert.Equal(1, dropParticles.GetComponent<ParticleEmitter>().emitCount);
			Assert.Equal(1, Play.Count("NearMiss"));
			// One spark copy comes from the destroyer and one from the near miss.
			Assert.Equal(2, spawned.FindAll(n => n == "Sparks(Clone)").Count);
			Assert.Equal(new Vector3(6, 20, 0), reset.transform.position);
		}

		[Fact]
		public void StartForcesSetTheirBodiesMoving()
		{
			Play.Boot();
			GameObject random = Body("Random Angle", Vector3.zero);
			// A random angle with YForce 10 gives x velocity -2 and y within ±2.2; the fixed angle
			// (50, 100) gives (1, 2).
			random.AddComponent<StartingAngle>().YForce = 10;
			GameObject fixedAngle = Body("Fixed Angle", Vector3.zero);
			var angle = fixedAngle.AddComponent<StartingAngle>();
			angle.useRandomAngle = false;
			angle.startAngle = new Vector2(50, 100);
			GameObject orbit = Body("Orbit", Vector3.zero);
			orbit.AddComponent<Orbit>();
			GameObject spinner = Body("Spinner", Vector3.zero);
			spinner.AddComponent<RandomRotator>().tumble = 2;
			GameObject mover = Body("Mover", Vector3.zero);
			mover.AddComponent<ObjectMove>().speed = 2;
			GameObject pushed = Body("Pushed", Vector3.zero);
			var push = pushed.AddComponent<ApplyForceOnStart>();
			push.direction = new Vector2(0, 3);
			push.forceScaleFactor = 100;
			// One short step is enough for each component's start push to show in the body's
			// velocity.
			Play.Wait(0.02f);

			Assert.Equal(-2f, random.rigidbody2D.velocity.x, 3);
			Assert.InRange(random.rigidbody2D.velocity.y, -2.2f, 2.2f);
			Assert.Equal(new Vector2(1, 2).ToString(), fixedAngle.rigidbody2D.velocity.ToString());
			// Orbit leaves only a tiny negative x velocity. Tumble 2 gives angular velocity 200,
			// speed 2 gives x velocity -4, and the push of (0, 3) at scale 100 gives y velocity 2.
			Assert.InRange(orbit.rigidbody2D.velocity.x, -0.0001f, -1e-12f);
			Assert.Equal(200f, spinner.rigidbody2D.angularVelocity, 0);
			Assert.Equal(-4f, mover.rigidbody2D.velocity.x, 3);
			Assert.Equal(2f, pushed.rigidbody2D.velocity.y, 3);
		}

		[Fact]
		public void WaveHazardsDriveTheirSliderMotorAndTurnAtTheLimits()
		{
			Play.Run();
			Play.HoldDragon();
			var puzzles = Play.Get<HazardPuzzleManager>("HazardPuzzleManager");
			var spawned = new List<GameObject>();
			Engine.Instantiated += copy => spawned.Add(copy);
			puzzles.spawnWaveHazard();
			bool up = Play.Get<WaveHazardSpawner>("HazardPuzzleManager").startInUpDirection;
			puzzles.spawnWaveHazard();
			Play.Wait(0.05f);
			// Each wave starts the way its spawner was set for it, the next one the other way.
			Assert.Equal(up, spawned[0].GetComponent<SliderJoint2D>().motor.motorSpeed > 0);
			// The second wave's motor speed stays between 2 and 4 in size.
			GameObject wave = spawned[1];
			SliderJoint2D slider = wave.GetComponent<SliderJoint2D>();
			Assert.InRange(Mathf.Abs(slider.motor.motorSpeed), 2, 4);
			Assert.Equal(!up, slider.motor.motorSpeed > 0);
			float speed = slider.motor.motorSpeed;
			// Forcing translation to 2 makes the next step reverse the motor speed exactly, and
			// the body moves left.
			slider.jointTranslation = 2;
			Play.Wait(0.03f);
			Assert.Equal(-speed, slider.motor.motorSpeed);
			Assert.True(wave.rigidbody2D.velocity.x < 0);
		}

		[Fact]
		public void JackpotCoinsTakeOneOfTheirColoursAndARandomDrag()
		{
			Play.Run();
			Play.HoldDragon();
			// Half a second of spawning yields exactly two jackpot coins by 1 s. Each coin's light
			// and sprite share one colour with full red, and drag lies in 0 to 1.
			Play.Get<JackpotCoinSpawner>("Jackpot Coin Spawner").spawnCoinsForDuration(0.5f);
			Play.Wait(1f);
			GameObject[] coins = GameObject.FindGameObjectsWithTag("JackpotCoin");
			Assert.Equal(2, coins.Length);
			foreach (GameObject coin in coins) {
				Color light = coin.GetComponent<Light>().color;
				Assert.Equal(light.ToString(), coin.GetComponent<SpriteRenderer>().color.ToString());
				Assert.Equal(1f, light.r);
				Assert.InRange(coin.rigidbody2D.drag, 0f, 1f);
			}
		}

		[Fact]
		public void OneItemPositionManagerStaysAndTheHealthBarAndSoundHelpersWork()
		{
			Play.Boot();
			GameObject manager = GameObject.Find("Item Position Manager");
			Play.Do("tap Restart");
			// After a restart and 4 s the same manager object is found.
			Play.Wait(4f);
			Assert.Same(manager, GameObject.Find("Item Position Manager"));
			// Half the view width is orthographicSize times aspect. The pause button sits 0.75 and
			// the high score 1.9 in from the left edge, both at y 4.25.
			Assert.Equal(new Vector3(-Camera.main.orthographicSize * Camera.main.aspect + 0.75f, 4.25f, 0), ItemPositionManager.onScreenPositionForItemType(ItemType.PlayPauseButton));
			Assert.Equal(new Vector3(-Camera.main.orthographicSize * Camera.main.aspect + 1.9f, 4.25f, 0), ItemPositionManager.onScreenPositionForItemType(ItemType.HighScore));
			Assert.Equal(5f, Play.Get<HealthbarAttributes>("Health Bar").healthBarTextureWidth());

			GameObject speaker = new GameObject("Speaker");
			speaker.AddComponent<AudioSource>();
			speaker.AddComponent<PlaySound>().coinSound = Build.Sound("Coin1");
			// PlaySound plays its coin clip as a one-shot.
			speaker.GetComponent<PlaySound>().playSoundEffect();
			Assert.Equal(1, Play.Count("sound: Coin1 (one shot)"));
		}

		[Fact]
		public void ParticleTagsMatchOnlyTheListEvenWhenItHoldsOne()
		{
			Play.Boot();
			List<string> spawned = Play.Spawns();
			GameObject effect = new GameObject("Effect");
			Engine.MakePrefab(effect);
			GameObject any = Body("Any", new Vector3(0, 20, 0));
			var single = any.AddComponent<GenericParticleEmitter>();
			// One emitter lists only "Nothing", the other "DangerBall" and "Coin". The Player
			// bodies 0.5 above must set off neither; only the DangerBall under the listed body
			// gives one copy.
			single.colliderTags = new List<string> { "Nothing" };
			single.particleEffect = effect;
			GameObject listed = Body("Listed", new Vector3(4, 20, 0));
			var pair = listed.AddComponent<GenericParticleEmitter>();
			pair.colliderTags = new List<string> { "DangerBall", "Coin" };
			pair.particleEffect = effect;
			Body("Other", new Vector3(0, 20.5f, 0), "Player");
			Body("Other", new Vector3(4, 20.5f, 0), "Player");
			Play.Wait(0.05f);
			Assert.Empty(spawned);
			Body("Ball", new Vector3(4, 19.5f, 0), "DangerBall");
			Play.Wait(0.05f);
			Assert.Single(spawned);
		}

		[Fact]
		public void MagnetsPullOnlyWithinSevenUnitsAndRestoreTheBody()
		{
			Play.Run();
			Play.HoldDragon();
			GameObject far = Play.Coin(Play.Dragon.transform.position + new Vector3(7.5f, 0, 0));
			Play.Wait(0.05f);
			var magnet = far.GetComponent<MagnetizeToObject>();
			// At 7.5 units the target is out of reach: velocity stays zero and mass stays 1.
			magnet.setTargetObject(Play.Dragon);
			Play.Wait(0.2f);
			Assert.Equal(Vector2.zero.ToString(), far.rigidbody2D.velocity.ToString());
			Assert.Equal(1f, far.rigidbody2D.mass);

			// At 6.5 units one 1/60 s step sets mass 0.01 and drag 3 and starts the coin toward
			// the dragon.
			far.transform.position = Play.Dragon.transform.position + new Vector3(6.5f, 0, 0);
			Play.Wait(1f / 60);
			Assert.Equal(0.01f, far.rigidbody2D.mass);
			Assert.Equal(3f, far.rigidbody2D.drag);
			Assert.True(far.rigidbody2D.velocity.x < 0);

			GameObject idle = Play.Coin(new Vector3(5, 4, 0));
			Play.Wait(0.05f);
			// With a null target the coin keeps mass 1.
			idle.GetComponent<MagnetizeToObject>().setTargetObject(null);
			Play.Wait(0.05f);
			Assert.Equal(1f, idle.rigidbody2D.mass);
		}
	}
}
