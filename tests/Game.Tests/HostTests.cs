/*
 * An end-to-end run driven by text commands: boot, restart into Setup, and tap until the dragon
 * dies and GameOver loads. A second boot on the same prefs file then checks that the saved high
 * score shows on the start screen.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HostTests
	{
		[Fact]
		public void StartScreenRunDeathAndStartScreenAgainKeepTheScores()
		{
			string prefs = Play.Boot();
			Play.Do("wait 1");
			Play.Do("tap Restart");
			Play.Do("wait 1.6");
			Assert.Equal("Setup", Engine.LoadedLevel);
			// Thirty taps 0.6 s apart and then 9 s idle give the dragon time to die.
			for (int i = 0; i < 30; i++) {
				Play.Do("tap 600 300");
				Play.Do("wait 0.6");
			}
			Play.Do("wait 9");
			Play.Do("quit");

			Assert.Equal("GameOver", Engine.LoadedLevel);
			Assert.Equal(1, Play.Count("facebook event: Dragon Death"));
			// Exactly two level loads: into Setup and into GameOver.
			Assert.Equal(2, Play.Count("load level: "));
			Assert.Empty(Engine.Errors);
			int score = PlayerPrefs.GetInt("BabyDragonHighScore");
			Assert.True(score > 0);
			Assert.Equal(score, PlayerPrefs.GetInt("BabyDragonPreviousScore"));
			Assert.Equal(1, PlayerPrefs.GetInt("DangerDragonGamesPlayed"));

			Play.Boot(prefs);
			Play.Do("wait 0.5");
			CounterUI highScore = GameObject.FindWithTag("High Score Digits").GetComponent<CounterUI>();
			// The last place is the ones digit, named digit plus score mod 10; a score of 37 shows
			// digit7.
			SpriteRenderer ones = highScore.places[highScore.places.Length - 1];
			Assert.True(ones.enabled);
			Assert.Equal("digit" + score % 10, ones.sprite.name);
		}
	}
}
