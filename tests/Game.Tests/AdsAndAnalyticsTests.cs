/*
 * Tests that the interstitial ad shows once a countdown saved in PlayerPrefs runs out, that the
 * banner follows pause and game over, that a failed load is retried, and that the analytics plugin
 * prints each event once. Each test starts from a fresh boot. The checks read printed output lines
 * through Play.Count or Engine.Output, saved PlayerPrefs keys, and the plugins' isShowing flags.
 * PlayAndDie is the shared path for one game: restart into a run, kill the dragon, then wait for
 * the GameOver level.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Interstitial and banner ads, analytics.
	/// </summary>
	public class AdsAndAnalyticsTests
	{
		/// <summary>
		/// Found by name on every read rather than kept, so each use reaches whichever object named
		/// AdMob Camera exists at that moment.
		/// </summary>
		static AdMobInterstitialPlugin Interstitial { get { return Play.Get<AdMobInterstitialPlugin>("AdMob Camera"); } }

		/// <summary>
		/// The 1.6 s wait covers the restart's load into the run. 3.5 s after killDragon the
		/// GameOver level must be loaded, or the assert fails.
		/// </summary>
		static void PlayAndDie()
		{
			Play.Do("tap Restart");
			Play.Wait(1.6f);
			Play.Dragon.GetComponent<DragonControl>().killDragon();
			Play.Wait(3.5f);
			Assert.Equal("GameOver", Engine.LoadedLevel);
		}

		[Fact]
		public void TheSixthGameOverShowsTheInterstitialWithTheMusicPausedAndTheCountdownRestarts()
		{
			Play.Boot();
			// Each game over lowers the saved countdown by one: game 1 leaves 4 and game 5 leaves
			// 0, and no interstitial has shown yet.
			for (int game = 1; game <= 5; game++) {
				PlayAndDie();
				Assert.Equal(5 - game, PlayerPrefs.GetInt("AdMobCountdownForInterstitial"));
			}
			Assert.Equal(0, Play.Count("ad: interstitial shown"));
			// Clearing the output first means the lines searched below come only from the sixth
			// game.
			Engine.Output.Clear();
			PlayAndDie();
			// Keeps only the ad, sound and interstitial-event lines, then takes the five starting
			// at the music's pause. The music pauses before the ad and restarts at volume 0.6 with
			// loop after it, and the Interstitial Shown event is printed twice in that span.
			List<string> lines = Engine.Output.FindAll(l => l.StartsWith("ad: interstitial shown") || l.StartsWith("sound") || l.Contains("Interstitial Shown"));
			Assert.Equal(new[] { "sound paused: GameMusic", "ad: interstitial shown", "facebook event: Interstitial Shown = 1",
				"sound: GameMusic (volume 0.6, loop)", "facebook event: Interstitial Shown = 1" }, lines.GetRange(lines.IndexOf("sound paused: GameMusic"), 5));
			// The sixth game over restarts the countdown somewhere from 5 to 7, and the ad is
			// closed again by the time the wait ends.
			Assert.InRange(PlayerPrefs.GetInt("AdMobCountdownForInterstitial"), 5, 7);
			Assert.False(Interstitial.isShowing);
		}

		[Fact]
		public void TheBannerShowsForGameOverAndPauseAndHidesForRestart()
		{
			Play.Boot();
			// The banner is down on the start screen, up while paused, down on resume, up at game
			// over, and down once a restart reaches the run.
			var banner = Play.Get<AdMobBannerPlugin>("AdMob Camera");
			Assert.False(banner.isShowing);
			Play.Do("tap Restart");
			Play.Wait(1.6f);
			Play.Do("tap Play Pause Button");
			Assert.True(banner.isShowing);
			Play.Do("tap Play Pause Button");
			Assert.False(banner.isShowing);
			Play.Dragon.GetComponent<DragonControl>().killDragon();
			Play.Wait(3.5f);
			Assert.True(banner.isShowing);
			// The plugin found after the level change must be the very object found at boot.
			Assert.Same(banner, Play.Get<AdMobBannerPlugin>("AdMob Camera"));
			Play.Do("tap Restart");
			Play.Wait(1.6f);
			Assert.False(banner.isShowing);
		}

		[Fact]
		public void AFailedInterstitialIsDestroyedAndRequestedAgainAndClosingRunsTheDelayedStarts()
		{
			Play.Boot(Path());
			Interstitial.loadInterstitial();
			// A failed load must destroy the ad once and request it again, so two loaded lines
			// exist by this point.
			Interstitial.HandleInterstitialFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "no fill" });
			Assert.Equal(1, Play.Count("ad: interstitial destroyed"));
			Assert.Equal(2, Play.Count("ad: interstitial loaded"));

			PlayerPrefs.SetInt("BabyDragonHighScore", 9);
			// Closing the ad runs the starts that waited on it: the high score of 9 set just
			// before is copied to the previous-high-score key, and HighScore.V1 plays once.
			Interstitial.HandleInterstitialClosed(null, System.EventArgs.Empty);
			Assert.Equal(9, PlayerPrefs.GetInt("DangerDragonPreviousHighScore"));
			Assert.Equal(1, Play.Count("sound: HighScore.V1"));
		}

		/// <summary>
		/// A random file name in the temp folder, the same form Play.Boot builds when given none.
		/// </summary>
		static string Path()
		{
			return System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
		}

		[Fact]
		public void AnalyticsKeepOneInstanceWaitForInitAndSendEachEvent()
		{
			Play.Boot();
			FacebookPlugin first = FacebookPlugin.Instance;
			Play.Do("tap Restart");
			Play.Wait(1.6f);
			// Restarting into a run keeps the first plugin as Instance, and the object named
			// Facebook Manager carries that same plugin.
			Assert.Same(first, FacebookPlugin.Instance);
			Assert.Same(first, Play.Get<FacebookPlugin>("Facebook Manager"));

			FacebookPlugin late = new GameObject("Late Facebook").AddComponent<FacebookPlugin>();
			late.logEventWithType(FBEventType.GameStarted);
			late.logLevelAchievedEvent(2);
			// Neither call on the late plugin prints anything; the one event line counted here is
			// the restart button's.
			Assert.Equal(1, Play.Count("facebook event: "));

			first.logEventWithType(FBEventType.InterstitialShown);
			first.logEventWithType(FBEventType.CoinCollected);
			first.logPowerupReceivedEvent("Coin Magnet");
			first.logPowerdownReceivedEvent("Blink");
			first.logItemUnlockedEvent("hat2");
			first.logLevelAchievedEvent(3);
			// CoinCollected prints no line. The expected list therefore holds the restart's event
			// and five of the six calls above, each shown as name = 1 with any parameter in
			// braces.
			Assert.Equal(new[] {
				"facebook event: Restart Button Pressed = 1",
				"facebook event: Interstitial Shown = 1",
				"facebook event: Powerup Received = 1 {Powerup Name: Coin Magnet}",
				"facebook event: Powerdown Received = 1 {Powerdown Name: Blink}",
				"facebook event: Item Unlocked = 1 {Unlockable Name: hat2}",
				"facebook event: fb_mobile_level_achieved = 1 {Level Number: 3}" }, Engine.Output.FindAll(l => l.StartsWith("facebook event: ")));
		}

		[Fact]
		public void TheCountdownRestartsBetweenFiveAndSeven()
		{
			Play.Boot();
			Interstitial.loadInterstitial();
			var restarts = new HashSet<int>();
			// Sixty shows from a zeroed countdown must between them restart it at 5, 6 and 7, and
			// at no other value.
			for (int i = 0; i < 60; i++) {
				PlayerPrefs.SetInt("AdMobCountdownForInterstitial", 0);
				Interstitial.showInterstitial();
				restarts.Add(PlayerPrefs.GetInt("AdMobCountdownForInterstitial"));
			}
			Assert.Equal(new HashSet<int> { 5, 6, 7 }, restarts);
			// A show with the countdown still above zero only lowers it by one, so a restart of 5
			// to 7 ends at 4 to 6.
			Interstitial.showInterstitial();
			Assert.InRange(PlayerPrefs.GetInt("AdMobCountdownForInterstitial"), 4, 6);
		}
	}
}
