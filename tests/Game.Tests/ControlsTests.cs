/*
 * Tests of the run's controls on a booted game: the pause button's stop and staged resume, the
 * music and sound-effect toggles with their saved flags, and screen sizes that resize the camera
 * and move the world edges. Also covered are the banner across a pause, the alert sound while
 * paused, and square or narrow screens. Each test drives the game with Play commands, then reads
 * time scale, sprite names, audio state and output lines.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Pause, the sound and music toggles, orientation changes.
	/// </summary>
	public class ControlsTests
	{
		/// <summary>
		/// Read fresh on each use, because the banner plugin is found by name every time.
		/// </summary>
		static bool Banner { get { return Play.Get<AdMobBannerPlugin>("AdMob Camera").isShowing; } }

		[Fact]
		public void ThePauseButtonStopsTheRunAndASecondTapResumesIt()
		{
			Play.Run();
			GameObject leftHP = GameObject.Find("Left HP Indicator");
			Vector3 togglesAway = GameObject.Find("Sound Toggles").transform.position;
			// Pausing sets time scale to 0, swaps the button to the play sprite, shows the banner,
			// pauses the music once, hides the HP indicator and moves the sound toggles.
			Play.Do("tap Play Pause Button");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("play button", Play.Get<SpriteRenderer>("Play Pause Button").sprite.name);
			Assert.True(Banner);
			Assert.Equal(1, Play.Count("sound paused: GameMusic"));
			Assert.False(leftHP.activeSelf);
			Assert.NotEqual(togglesAway, GameObject.Find("Sound Toggles").transform.position);
			// Health of 20 would start the warning sound, but a second of waiting while paused
			// must not play it.
			Play.Get<GameController>("GameController").currentHealth = 20;
			Play.Wait(1f);
			Assert.Equal(0, Play.Count("sound: HealthWarning1"));
			// A tap at screen point 600,300 while paused must not flap the wings.
			Play.Do("tap 600 300");
			Assert.Empty(Engine.Output.FindAll(l => l.StartsWith("sound: WingFlap")));

			// Resuming first restores time only to 0.25. After 0.6 s it is back to 1, and the held
			// health warning sounds once.
			Play.Do("tap Play Pause Button");
			Assert.Equal(0.25f, Time.timeScale);
			Assert.Equal("pause button", Play.Get<SpriteRenderer>("Play Pause Button").sprite.name);
			Assert.False(Banner);
			Assert.True(leftHP.activeSelf);
			Assert.Equal(togglesAway, GameObject.Find("Sound Toggles").transform.position);
			Assert.True(Play.Get<AudioSource>("GameMusic").isPlaying);
			Play.Wait(0.6f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, Play.Count("sound: HealthWarning1"));

			// A run with no start screen dummy HUD pauses and resumes all the same.
			Play.Boot();
			// This Setup runs the usual setup and then deactivates the dummy HUD. Pause and resume
			// must still give no errors, a hidden banner and resumed music.
			Engine.RegisterScene("Setup", () => { Scenes.Setup(); GameObject.Find("Start Screen Dummy HUD").SetActive(false); });
			Play.Do("tap Restart");
			Play.Wait(1.6f);
			Play.Do("tap Play Pause Button");
			Play.Do("tap Play Pause Button");
			Assert.Empty(Engine.Errors);
			Assert.False(Banner);
			Assert.Equal(1, Play.Count("sound paused: GameMusic"));
			Assert.True(Play.Get<AudioSource>("GameMusic").isPlaying);
		}

		[Fact]
		public void TogglesFlipTheSavedFlagsInARunAndOnTheStartScreenAndLast()
		{
			// The prefs file is kept so a second boot at the end reads the flags the taps saved.
			string prefs = Play.Boot();
			// On the start screen the music toggle turns music off at once: volume 0 and the off
			// sprite.
			Play.Do("tap Music Button");
			Assert.False(SoundFXManager.musicOn());
			Assert.Equal("music off", Play.Get<SpriteRenderer>("Music Button").sprite.name);
			Assert.Equal(0f, Play.Get<AudioSource>("GameMusic").volume);
			Play.Do("tap Restart");
			Play.Wait(1.6f);

			Play.Do("tap Play Pause Button");
			// While paused in a run, tapping music turns it back on at volume 0.6, and tapping SFX
			// turns sound effects off.
			Play.Do("tap Music Button");
			Assert.True(SoundFXManager.musicOn());
			Assert.Equal(0.6f, Play.Get<AudioSource>("GameMusic").volume);
			Play.Do("tap SFX Button");
			Assert.False(SoundFXManager.soundFXOn());
			Assert.Equal("sfx off", Play.Get<SpriteRenderer>("SFX Button").sprite.name);
			Play.Do("tap Play Pause Button");
			Play.Wait(0.6f);
			Engine.Output.Clear();
			// With sound effects off, a flap and a death from health 1 must print no sound line
			// and no vibrate line.
			Play.Do("tap 600 300");
			Play.Get<GameController>("GameController").currentHealth = 1;
			Play.Wait(2f);
			Assert.True(Play.Dragon == null || Play.Dragon.GetComponent<DragonControl>().isDying);
			Assert.Empty(Engine.Output.FindAll(l => l.StartsWith("sound: ") || l == "vibrate"));
			Play.Do("quit");

			// Booting on the same prefs file shows the last saved states: sound effects off, music
			// on.
			Play.Boot(prefs);
			Assert.Equal("sfx off", Play.Get<SpriteRenderer>("SFX Button").sprite.name);
			Assert.Equal("music on", Play.Get<SpriteRenderer>("Music Button").sprite.name);
		}

		[Fact]
		public void TurningTheScreenRelaysTheCameraHudDragonCollidersAndGravity()
		{
			Play.Run();
			// Held so the dragon stays put and unharmed while the screen turns.
			Play.HoldDragon();
			Play.Do("screen 640 1136");
			Play.Wait(0.1f);
			Assert.Equal(10f, Camera.main.orthographicSize);
			// At 640x1136 with size 10 the aspect is about 0.563, so the top-right corner lies
			// 5.63 right of and 10 above the camera. The dragon's left edge must sit 0.7 right of
			// -corner.x, and the top bounds' centre 0.5 above the view.
			Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
			Bounds dragon = Play.Dragon.collider2D.bounds;
			Assert.Equal(-corner.x + dragon.size.x * 0.5f + 0.7f, dragon.center.x, 3);
			Assert.Equal(corner.y + 0.5f, GameObject.Find("Top Bounds").collider2D.bounds.center.y, 3);
			Assert.Equal(3f, Play.Dragon.rigidbody2D.gravityScale);

			// Back in landscape the camera size returns to 5 and gravity scale to 2.5.
			Play.Do("screen 1136 640");
			Play.Wait(0.1f);
			Assert.Equal(5f, Camera.main.orthographicSize);
			Assert.Equal(2.5f, Play.Dragon.rigidbody2D.gravityScale);

			// On the start screen the same portrait screen gives size 7, not the run's 10.
			Play.Boot();
			Play.Do("screen 640 1136");
			Play.Wait(0.1f);
			Assert.Equal(7f, Camera.main.orthographicSize);
		}

		[Fact]
		public void ABannerUpBeforeThePauseStaysUpAfterIt()
		{
			Play.Run();
			// The banner is up before the pause, so resuming must leave it up instead of hiding
			// it.
			Play.Get<AdMobBannerPlugin>("AdMob Camera").showBanner();
			Play.Do("tap Play Pause Button");
			Play.Do("tap Play Pause Button");
			Assert.True(Banner);
		}

		[Fact]
		public void APausedAlertStartsNeitherAlertUntilItContinues()
		{
			Play.Run();
			var alert = Play.Get<AlertSFXManager>("GameController");
			// While the alert is paused, both start calls leave the controller's audio silent;
			// after continueAlert the mega alert starts it.
			alert.pauseAlert();
			alert.startPlayingAlert();
			alert.startPlayingMegaAlert();
			Assert.False(Play.Get<AudioSource>("GameController").isPlaying);
			alert.continueAlert();
			alert.startPlayingMegaAlert();
			Assert.True(Play.Get<AudioSource>("GameController").isPlaying);
		}

		[Fact]
		public void ASquareScreenIsPortraitAndTheControllerSizesTheCameraByWidth()
		{
			Play.Run();
			Play.HoldDragon();
			// An 800x800 screen counts as portrait: size 10 and gravity 3, as at 640x1136.
			Play.Do("screen 800 800");
			Play.Wait(0.1f);
			Assert.Equal(10f, Camera.main.orthographicSize);
			Assert.Equal(3f, Play.Dragon.rigidbody2D.gravityScale);

			var game = Play.Get<GameController>("GameController");
			// Called directly, cameraSizeChange gives 5 at 800x800 and 8 at 400x700.
			game.cameraSizeChange();
			Assert.Equal(5f, Camera.main.orthographicSize);
			Play.Do("screen 400 700");
			game.cameraSizeChange();
			Assert.Equal(8f, Camera.main.orthographicSize);
		}
	}
}
