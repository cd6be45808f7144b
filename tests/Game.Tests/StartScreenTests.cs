/*
 * Tests the start screen by booting the host on a temporary PlayerPrefs file, then driving it with
 * Play.Do taps and Play.Wait time steps. The tests check saved values through PlayerPrefs, scene
 * objects found by name or tag, and Play.Count tallies of sounds, analytics events and level
 * loads. BootWith returns the file path, so a test can boot a second time from the same saved
 * state and check what a relaunch does.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start screen ("GameOver") and its rules.
	/// </summary>
	public class StartScreenTests
	{
		/// <summary>
		/// Boots the host on a PlayerPrefs file holding the given integer keys.
		/// </summary>
		static string BootWith(params (string key, int value)[] prefs)
		{
			// A random name gives each boot its own file.
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			// Each pair becomes one line of key, tab, "int", tab, value. AppendAllText creates the
			// file on the first pair, so with no pairs no file is written.
			foreach ((string key, int value) in prefs) File.AppendAllText(file, key + "\tint\t" + value + "\n");
			Play.Boot(file);
			return file;
		}

		/// <summary>
		/// Takes the last entry of places as the ones digit, so a saved high score of 7 shows the
		/// sprite "digit7".
		/// </summary>
		static string Ones(string tag)
		{
			CounterUI counter = GameObject.FindWithTag(tag).GetComponent<CounterUI>();
			return counter.places[counter.places.Length - 1].sprite.name;
		}

		static UnlockablesManager Unlockables { get { return Play.Get<UnlockablesManager>("Unlockables Manager"); } }

		[Fact]
		public void TheStartScreenShowsTheSavedScoresAndCheersANewBestOnce()
		{
			// The previous high score of 3 is below the high score of 7, which is the case where
			// the new best is cheered.
			string prefs = BootWith(("BabyDragonHighScore", 7), ("DangerDragonPreviousHighScore", 3), ("BabyDragonPreviousScore", 5), ("DangerDragonHighStreak", 4));
			Assert.Equal("digit7", Ones("High Score Digits"));
			Assert.Equal("digit5", Ones("Previous Score Digits"));
			Assert.Equal("digit4", Ones("Coin Streak Digits"));
			// corner is the top-right screen corner in world units. The high score block mirrors
			// it to the left, 1.9 in and 0.75 down, and Restart sits 1.9 in from the right at
			// height 0.
			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			Assert.Equal(new Vector3(-corner.x + 1.9f, corner.y - 0.75f, 0), GameObject.Find("High Score Container").transform.position);
			Assert.Equal(new Vector3(corner.x - 1.9f, 0, 0), GameObject.Find("Restart").transform.position);
			Assert.Equal(1, Play.Count("sound: HighScore.V1"));
			Assert.Equal("High Score Animation", Play.Get<Animator>("High Score Animation Object").currentState);
			Play.Do("quit");

			// A relaunch from the same file must not play the high score sound again.
			Play.Boot(prefs);
			Assert.Equal(0, Play.Count("sound: HighScore.V1"));
		}

		[Fact]
		public void GamesUnlockThePowerupCanAndCoinsTheNextHatOpeningTheChest()
		{
			// Three games played unlock powerupCan. The 25 coins are left alone on this boot and
			// are spent on hat1 on the next one.
			string prefs = BootWith(("DangerDragonGamesPlayed", 3), ("DangerDragonCoinsCollected", 25));
			Assert.Equal(1, PlayerPrefs.GetInt("PowerupsAreUnlocked"));
			Assert.Equal(25, PlayerPrefs.GetInt("DangerDragonCoinsCollected"));
			Assert.Equal(1, Play.Count("sound: ItemUnlock.V1"));
			Assert.Equal(1, Play.Count("facebook event: Item Unlocked = 1 {Unlockable Name: powerupCan}"));
			Play.Wait(0.3f);
			Assert.Equal("chest open", Play.Get<SpriteRenderer>("Treasure Chest").sprite.name);
			// While the chest is open, the progress mask is scaled to 0 width. After closing, it
			// returns to 1.
			Assert.Equal(0f, GameObject.FindWithTag("Unlockable Progress Mask").transform.localScale.x, 3);
			Play.Do("quit");

			Play.Boot(prefs);
			Assert.Equal(10, PlayerPrefs.GetInt("hat1"));
			Assert.Equal(0, PlayerPrefs.GetInt("DangerDragonCoinsCollected"));
			Play.Wait(0.3f);
			Assert.Equal("hat icon 1", Play.Get<SpriteRenderer>("Revealed Hat").sprite.name);
			Assert.Equal(1, Play.Count("{Unlockable Name: hat1}"));
		}

		[Fact]
		public void TheChestOpensTheGridWhereUnlockedHatsGoOnAndOffAndLockedOnesAreRefused()
		{
			BootWith(("powerupCan", 3), ("hat1", 10), ("DangerDragonGamesPlayed", 3));
			Play.Do("tap Treasure Chest");
			Assert.Equal(1, Play.Count("sound: ChestOpen.V2"));
			Assert.False(Play.Get<SpriteRenderer>("Logo").enabled);
			Assert.True(Play.Get<SpriteRenderer>("Hat 1").enabled);
			Play.Wait(0.5f);
			Assert.Equal(1f, GameObject.Find("Hat 1").transform.localScale.x, 3);

			// Tapping an unlocked hat toggles it: the first tap puts hat 1 on the player, and the
			// second sets DragonHatNumber back to 0.
			Play.Do("tap Hat 1");
			Play.Wait(0.1f);
			Assert.Equal(1, PlayerPrefs.GetInt("DragonHatNumber"));
			Assert.StartsWith("hat1_frame", Play.Get<SpriteRenderer>("Player").sprite.name);
			Play.Do("tap Hat 1");
			Play.Wait(0.1f);
			Assert.Equal(0, PlayerPrefs.GetInt("DragonHatNumber"));
			Assert.StartsWith("hat0_frame", Play.Get<SpriteRenderer>("Player").sprite.name);
			// A locked hat only plays the denied sound.
			Play.Do("tap Hat 2 Locked");
			Assert.Equal(1, Play.Count("sound: AccessDenied.V2"));

			Play.Do("tap Treasure Chest");
			Assert.Equal(1, Play.Count("sound: ChestClose.V2"));
			Assert.True(Play.Get<SpriteRenderer>("Logo").enabled);
			Assert.False(Play.Get<SpriteRenderer>("Hat 1").enabled);
		}

		[Fact]
		public void ATapOnTheOpenChestClosesItAndUpdatesTheBar()
		{
			// Three games opened the chest on boot, which set TreasureChestOpened. A tap closes it
			// and clears the flag.
			BootWith(("DangerDragonGamesPlayed", 3));
			Assert.Equal(1, PlayerPrefs.GetInt("TreasureChestOpened"));
			Play.Do("tap Treasure Chest");
			Play.Wait(0.3f);
			Assert.Equal(0, PlayerPrefs.GetInt("TreasureChestOpened"));
			Assert.Equal("chest closed", Play.Get<SpriteRenderer>("Treasure Chest").sprite.name);
			Assert.False(Play.Get<SpriteRenderer>("Revealed Hat").enabled);
			Assert.Equal(1f, GameObject.FindWithTag("Unlockable Progress Mask").transform.localScale.x, 3);
		}

		[Fact]
		public void RestartClearsTheStartScreenAwayAndLoadsARunOnce()
		{
			Play.Boot();
			// Opening the chest first means Restart must also hide the grid.
			Play.Do("tap Treasure Chest");
			Play.Wait(0.5f);
			Play.Do("tap Restart");
			Assert.True(Play.Get<UnlockableGrid>("Unlockable Grid").isHidden);
			Assert.Equal(1, Play.Count("facebook event: Restart Button Pressed"));
			Assert.Equal(1, Play.Count("sound: GameStart1"));
			// The second tap must not start another run; the counts at the end expect exactly one
			// level load.
			Play.Do("tap Restart");
			Play.Wait(1f);
			Assert.Equal(0.18f, Play.Dragon.transform.localScale.x, 3);
			Assert.Equal(0f, GameObject.Find("Logo").transform.localScale.x, 3);
			Play.Wait(0.3f);
			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			Assert.InRange(GameObject.Find("Dummy Health Bar").transform.position.y, corner.y - 1f, corner.y + 1f);
			Assert.False(Play.Get<AdMobBannerPlugin>("AdMob Camera").isShowing);
			Play.Wait(0.3f);
			Assert.Equal("Setup", Engine.LoadedLevel);
			Assert.Equal(1, Play.Count("ad: interstitial loaded"));
			Assert.Equal(1, Play.Count("load level: Setup"));
		}

		[Fact]
		public void TheFloatingDragonBouncesAgainAndAgain()
		{
			Play.Boot();
			int bounces = 0;
			Animator animator = Play.Dragon.GetComponent<Animator>();
			// 300 steps of 1/60 s simulate five seconds. Every step that is in SlowFlap while
			// rising faster than 8.5 is counted.
			for (int i = 0; i < 300; i++) {
				Play.Wait(1f / 60);
				if (animator.currentState == "SlowFlap" && Play.Dragon.rigidbody2D.velocity.y > 8.5f) bounces++;
			}
			Assert.True(bounces >= 2);
			Assert.InRange(Play.Dragon.transform.position.y, -1.5f, 4f);
		}

		[Fact]
		public void ProgressRules()
		{
			// hat1 at 4 plus 50 coins ends at exactly 10. With only 2 games played, powerupCan
			// keeps its 3.
			BootWith(("powerupCan", 3), ("DangerDragonGamesPlayed", 2), ("hat1", 4), ("DangerDragonCoinsCollected", 50));
			UnlockablesManager manager = Unlockables;
			Assert.Equal(10, PlayerPrefs.GetInt("hat1"));
			Assert.True(manager.unlockableIsUnlocked(manager.hat1));
			Assert.Equal(3, PlayerPrefs.GetInt("powerupCan"));

			// Clearing powerupCan makes it current again. Once it is restored and hat3 is full,
			// hat2 is the first unfinished one, so it becomes current.
			PlayerPrefs.SetInt("powerupCan", 0);
			manager.updateCurrentUnlockable();
			Assert.Equal(manager.powerupCan, manager.currentUnlockable);
			PlayerPrefs.SetInt("powerupCan", 3);
			PlayerPrefs.SetInt("hat3", 30);
			manager.updateCurrentUnlockable();
			Assert.Equal(manager.hat2, manager.currentUnlockable);

			// hat8 at 97 plus 5 coins would reach 102, but is held at 100, and that completes
			// every unlockable.
			BootWith(("powerupCan", 3), ("DangerDragonGamesPlayed", 9), ("hat1", 10), ("hat2", 20), ("hat3", 30), ("hat4", 40),
				("hat5", 50), ("hat6", 60), ("hat7", 80), ("hat8", 97), ("DangerDragonCoinsCollected", 5));
			Assert.Equal(100, PlayerPrefs.GetInt("hat8"));
			Assert.Equal(1, PlayerPrefs.GetInt("AllUnlockablesAreUnlocked"));
		}

		[Fact]
		public void GridAndHatRules()
		{
			BootWith(("powerupCan", 3), ("hat1", 10), ("DangerDragonGamesPlayed", 3));
			// The grid is not shown yet, so tapping Hat 1 neither selects it nor plays a sound.
			Play.Do("tap Hat 1");
			Assert.Equal(0, Play.Count("sound: ItemSelect.V1"));
			Assert.Equal(0, PlayerPrefs.GetInt("DragonHatNumber"));

			var grid = Play.Get<UnlockableGrid>("Unlockable Grid");
			// show reports true only when it changes state, and hide fails right after show.
			// tryToHide defers the hide, which has taken effect 0.5 s later.
			Assert.True(grid.show());
			Assert.False(grid.show());
			Assert.False(grid.hide());
			grid.tryToHide();
			Assert.False(grid.isHidden);
			Play.Wait(0.5f);
			Assert.True(grid.isHidden);

			var hats = Play.Get<DragonHatManager>("Player");
			// hat3 is locked here, so setting it, even twice, leaves hatNumber at 0.
			hats.setHatWithTag("hat3");
			hats.setHatWithTag("hat3");
			Assert.Equal(0, hats.hatNumber);
		}
	}
}
