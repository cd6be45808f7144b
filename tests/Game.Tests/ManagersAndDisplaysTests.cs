/*
 * Tests of the time manager's slowdowns and pause, the hazard spawner's timetable around bosses,
 * the score counter's digits, the health bar's flashing alert, and UnityTween rotation with an
 * overshooting ease. Each test starts a run with Play.Run and advances time with Play.Wait. It
 * then reads Time.timeScale, the names and times of spawned copies, or renderer state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The time and hazard spawn managers, the score counter, the health bar's alert and UnityTween.
	/// </summary>
	public class ManagersAndDisplaysTests
	{
		[Fact]
		public void TimeManagerSlowsTimeForRealSecondsAndPlayPausePausesAndResumes()
		{
			Play.Run();
			var time = Play.Get<TimeManager>("GameController");
			// A 0.25 scale for 1 s is still 0.25 at 0.5 s and back to 1 by 1.1 s.
			time.updateTimescale(0.25f, 1f);
			Play.Wait(0.5f);
			Assert.Equal(0.25f, Time.timeScale);
			Play.Wait(0.6f);
			Assert.Equal(1f, Time.timeScale);

			var button = Play.Get<PlayPauseButton>("Play Pause Button");
			// Pausing holds scale 0 however long it waits; resuming starts at 0.25 and returns to
			// 1 within 0.6 s.
			button.togglePause();
			Play.Wait(2f);
			Assert.True(time.isPaused());
			Assert.Equal(0f, Time.timeScale);
			button.togglePause();
			Assert.False(time.isPaused());
			Assert.Equal(0.25f, Time.timeScale);
			Play.Wait(0.6f);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void HazardSpawnManagerHandsOverToABossAndTakesBackOver()
		{
			Play.Run();
			Play.HoldDragon();
			var spawns = new List<(string name, float time)>();
			// Records every copy's name and the game time it appeared, over 31 s of a run with the
			// dragon held.
			Engine.Instantiated += copy => spawns.Add((copy.name, Time.time));
			float start = Time.time;
			Play.Wait(31f);

			// Four random hazards at 2 s intervals from 2 s, then boss 0: five oscillating hazards
			// 1.6 s apart, then random hazards again 2 s after the boss ends.
			List<(string name, float time)> boss = spawns.FindAll(s => s.time - start > 9.9f && s.time - start < 18f);
			Assert.Equal(5, boss.Count);
			Assert.All(boss, s => Assert.Equal("OscillatingHazard(Clone)", s.name));
			// Five hazards 1.6 s apart span four gaps, 4 × 1.6 = 6.4 s, inside the 6.3 to 6.5
			// window.
			Assert.InRange(boss[4].time - boss[0].time, 6.3f, 6.5f);
			Assert.Contains(spawns, s => s.time - start > 19.9f && s.time - start < 20.1f);
			Assert.DoesNotContain(spawns, s => s.time - start < 1.9f);

			// Four more random hazards, then the next boss: a wave, then an oscillating hazard.
			(string name, float time) wave = spawns.Find(s => s.time - start > 27.9f);
			Assert.Equal("WaveHazard(Clone)", wave.name);
			Assert.Equal("OscillatingHazard(Clone)", spawns.Find(s => s.time - start > 29.5f).name);
		}

		[Fact]
		public void CounterShowsTheScoreRightAlignedAndHidesUnusedPlaces()
		{
			Play.Run();
			var counter = GameObject.FindWithTag("Coin Holder Digits").GetComponent<CounterUI>();
			// Four digit places; a score of 0 lights only the rightmost.
			Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(counter.places, p => p.enabled));

			// Adding 42 lights the last two places, with digit4 then digit2.
			Play.Get<GameController>("GameController").AddScore(42);
			Assert.Equal(new[] { false, false, true, true }, System.Array.ConvertAll(counter.places, p => p.enabled));
			Assert.Equal("digit4", counter.places[2].sprite.name);
			Assert.Equal("digit2", counter.places[3].sprite.name);
		}

		[Fact]
		public void HealthBarFlashesWhileHealthIsLowAndHoldsWhilePaused()
		{
			Play.Run();
			Play.HoldDragon();
			var game = Play.Get<GameController>("GameController");
			var bar = Play.Get<HealthbarAlertAnimator>("Health Bar");
			var barRenderer = Play.Get<SpriteRenderer>("Health Bar");
			var colors = new HashSet<string>();

			// At health 20 the bar shows red on some frame within half a second, without the mega
			// alert; health 5 switches to the mega alert.
			game.currentHealth = 20;
			for (int i = 0; i < 30; i++) {
				Play.Wait(1f / 60);
				colors.Add(barRenderer.color.ToString());
			}
			Assert.Contains(Color.red.ToString(), colors);
			Assert.False(bar.useMegaAlert);

			game.currentHealth = 5;
			Play.Wait(0.1f);
			Assert.True(bar.useMegaAlert);

			game.currentHealth = 80;
			Play.Wait(0.1f);
			Assert.Equal(Color.white.ToString(), barRenderer.color.ToString());

			Play.Do("tap Play Pause Button");
			game.currentHealth = 20;
			// While paused, a forced startAnimating leaves the bar white. After resuming, the
			// warning sound has played a second time, the first being from health 20 earlier.
			bar.startAnimating();
			Play.Wait(0.5f);
			Assert.Equal(Color.white.ToString(), barRenderer.color.ToString());
			Play.Do("tap Play Pause Button");
			Play.Wait(0.5f);
			Assert.Equal(2, Play.Count("sound: HealthWarning1"));
		}

		[Fact]
		public void UnityTweenTurnsAnObjectAlongItsEaseCurveToTheTarget()
		{
			Play.Run();
			var spinner = new GameObject("Spinner");
			var animator = new TransformAnimator();
			animator.ease = Ease.EaseOutBack;
			animator.animateGameObjectRotation(spinner, new Vector3(0, 0, 90), 1f);
			Play.Wait(0.5f);
			// EaseOutBack overshoots, so at half time the angle must be past 90 and within 2° of
			// 90 times the eased value. It settles at 90 by 1.1 s.
			float expected = 90f * UnityTween.easeValue(Ease.EaseOutBack, 0.5f);
			Assert.InRange(spinner.transform.eulerAngles.z, expected - 2f, expected + 2f);
			Assert.True(expected > 90f);
			Play.Wait(0.6f);
			Assert.Equal(90f, spinner.transform.eulerAngles.z, 3);
		}
	}
}
