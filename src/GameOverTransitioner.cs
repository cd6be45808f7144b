/*
 * Plays the end-of-run sequence once shouldRestart is set. It freezes the background, bursts and
 * removes every hazard, coin and powerup on screen, then schedules coroutines that slide the game
 * HUD out, bring a start-screen dummy HUD in, show ads and load the GameOver scene. All coroutines
 * start together in startTransitionAfterDuration, so each wait is measured from that call, not
 * from the previous step. Start caches the screen size and particle emitters, which the placement
 * and burst helpers reuse.
 */
using UnityEngine;
using System.Collections;

public class GameOverTransitioner : MonoBehaviour
{

	public GameObject parallaxObject;
	public GameObject playPauseButton;
	public GameObject healthBar;
	public GameObject scoreContainer;
	public GameObject streakContainer;

	public bool shouldRestart;
	public float restartDelay;

	private StartScreenDummyHUD dummyHUD;
	private Vector3 screenDimensions;

	/// <summary>
	/// A latch, so the transition starts only once even though shouldRestart stays true across
	/// frames.
	/// </summary>
	private bool restarting;

	private ParticleEmitter coinEmitter;
	private ParticleEmitter hazardEmitter;
	private ParticleEmitter powerupEmitter;

	void Start()
	{
		getDummyHUD();
		getScreenDimensions();
		getEmitters();
	}

	void Update()
	{
		if (shouldRestart && !restarting) {
			restarting = true;
			// Freezing and clearing happen at once; restartDelay only postpones the animations run
			// by coroutines.
			startTransitionAfterDuration(restartDelay);
		}
	}

	private void getEmitters()
	{
		// One emitter per kind is moved and fired for each object, so all bursts of one kind share
		// that emitter.
		coinEmitter = GameObject.Find("NewCoinExplode").GetComponent<ParticleEmitter>();
		hazardEmitter = GameObject.Find("HitEmitter").GetComponent<ParticleEmitter>();
		powerupEmitter = GameObject.Find("Powerup Explode").GetComponent<ParticleEmitter>();
	}

	private void getDummyHUD()
	{
		GameObject dummyHUDGameObject = GameObject.Find("Start Screen Dummy HUD");
		if (dummyHUDGameObject != null) {
			dummyHUD = dummyHUDGameObject.GetComponent<StartScreenDummyHUD>();
		}
	}

	private void getScreenDimensions()
	{
		Vector3 windowDimensions = new Vector3(Screen.width, Screen.height, 0);
		screenDimensions = Camera.main.ScreenToWorldPoint(windowDimensions);
	}

	private void stopBackground()
	{
		// A kinematic body no longer responds to physics forces, which stops the parallax layer's
		// physics-driven movement.
		parallaxObject.rigidbody2D.isKinematic = true;
	}

	private void destroyObjectsOnScreen()
	{
		foreach (GameObject dangerBall in GameObject.FindGameObjectsWithTag("DangerBall")) {
			emitEmitterAtPostiion(hazardEmitter, dangerBall.transform.position);
			Destroy(dangerBall);
		}

		foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Coin")) {
			emitEmitterAtPostiion(coinEmitter, coin.transform.position);
			Destroy(coin);
		}

		foreach (GameObject powerup in GameObject.FindGameObjectsWithTag("Powerup")) {
			emitEmitterAtPostiion(powerupEmitter, powerup.transform.position);
			Destroy(powerup);
		}

		// Jackpot coins reuse the coin burst.
		foreach (GameObject jackpotCoin in GameObject.FindGameObjectsWithTag("JackpotCoin")) {
			emitEmitterAtPostiion(coinEmitter, jackpotCoin.transform.position);
			Destroy(jackpotCoin);
		}
	}

	private void emitEmitterAtPostiion(ParticleEmitter emitter, Vector3 position)
	{
		emitter.transform.position = position;
		emitter.Emit();
	}

	private void animatePlayPauseButtonOut(float duration)
	{
		// The target is one unit past the left edge at the same height, so the button ends off
		// screen.
		float xPosition = -screenDimensions.x;
		float yPosition = playPauseButton.transform.position.y;
		Vector3 newPosition = new Vector3(xPosition - 1, yPosition, 0);
		
		Juicebox.juice.TweenPosition(playPauseButton, newPosition, duration, JuiceboxTween.overshootIn);
	}

	private void animateCoinHolderOut(float duration)
	{
		// The target is 3.5 units past the right edge at the same height.
		float xPosition = screenDimensions.x + 3.5f;
		float yPosition = scoreContainer.transform.position.y;
		Vector3 newPosition = new Vector3(xPosition, yPosition, 0);
		
		Juicebox.juice.TweenPosition(scoreContainer, newPosition, duration, JuiceboxTween.overshootIn);
	}

	private void animateHealthBarOut(float duration)
	{
		// The health bar leaves 1.5 units above the top edge, recentered on x = 0.
		Vector3 newPosition = new Vector3(0, screenDimensions.y + 1.5f, 0);
		
		Juicebox.juice.TweenPosition(healthBar, newPosition, duration, JuiceboxTween.overshootIn);
	}

	private void animateStreakContainerOut(float duration)
	{
		float xPosition = streakContainer.transform.position.x;
		// Drops two units below the bottom edge and keeps its x.
		float yPosition = -screenDimensions.y - 2;
		Vector3 newPosition = new Vector3(xPosition, yPosition, 0);

		Juicebox.juice.TweenPosition(streakContainer, newPosition, duration, JuiceboxTween.overshootIn);
	}

	private IEnumerator animateBackgroundBackToStart(float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		ParallaxMove moveScript = parallaxObject.GetComponent<ParallaxMove>();
		// Tweens back over the full 2.5 s window, then snaps to the exact original position.
		Juicebox.juice.TweenPosition(parallaxObject, moveScript.originalPosition(), animationDuration, JuiceboxTween.quadraticInOut);
		yield return new WaitForSeconds(animationDuration);
		parallaxObject.transform.position = moveScript.originalPosition();
	}

	private IEnumerator animateHUDOffScreen(float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		animatePlayPauseButtonOut(animationDuration);
		animateCoinHolderOut(animationDuration);
		animateHealthBarOut(animationDuration);
	}

	private IEnumerator animateCoinStreakContainerOffScreenAndShowAdAfterDelay(float delay, float animationDuration)
	{
		yield return new WaitForSeconds(delay);
		animateStreakContainerOut(animationDuration);
		// This second wait counts from after the first. With 0 and 0.4, the container is hidden
		// and the banner shown 0.55 s after the call, 0.15 s after its slide ends.
		yield return new WaitForSeconds(delay + animationDuration + 0.150f);
		streakContainer.SetActive(false);
		GameObject.Find("AdMob Camera").GetComponent<AdMobBannerPlugin>().showBanner();
	}

	private IEnumerator animateDummyHUDOnScreen(float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		dummyHUD.prepareToShow();
		dummyHUD.animateOffscreenItemsIn(animationDuration);
	}

	private IEnumerator fadeRemainingDummyHUDIn(float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		dummyHUD.fadeDummyLogoIn(animationDuration);
	}

	private IEnumerator fadeRestartButtonIn(float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		dummyHUD.fadeRestartButtonIn(animationDuration);
	}

	private IEnumerator animateDragonIn(float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		dummyHUD.animateDummyDragonIn(animationDuration);
	}

	private IEnumerator loadHomeScreenAfterDuration(float duration)
	{
		yield return new WaitForSeconds(duration);
		// The interstitial is requested just before the scene load.
		GameObject.Find("AdMob Camera").GetComponent<AdMobInterstitialPlugin>().showInterstitial();
		Application.LoadLevel("GameOver");
	}

	public void startTransitionAfterDuration(float waitDuration)
	{
		stopBackground();
		destroyObjectsOnScreen();
		float totalHUDTransitionDuration = 2.5f;
		float animationDuration = 0.5f;
		float dummyHUDDuration = 0.5f;
		// This value only enters the 1.25 s budget; the restart button's fade itself uses 0.5 s
		// below.
		float restartButtonDuration = 0.25f;
		// Works out to 2.5 - (0.5 + 0.5 + 0.25) = 1.25 s after the wait before the HUD slides out.
		float finalAnimationDurations = totalHUDTransitionDuration - (animationDuration + dummyHUDDuration + restartButtonDuration);
		// The background starts back after the wait W and uses the whole 2.5 s.
		StartCoroutine(animateBackgroundBackToStart(waitDuration, totalHUDTransitionDuration));
		// The streak container leaves immediately and ignores the wait.
		StartCoroutine(animateCoinStreakContainerOffScreenAndShowAdAfterDelay(0.0f, 0.4f));
		// With wait W: the HUD slides out at W + 1.25 for 0.5 s, the dummy HUD comes in at W +
		// 1.75, the dragon at W + 1.875 for 1 s, the logo fades at W + 2.125 and the restart
		// button at W + 2.25.
		StartCoroutine(animateHUDOffScreen(waitDuration + finalAnimationDurations, animationDuration));
		float totalAnimationDurationForSlidingHUD = waitDuration + finalAnimationDurations + animationDuration;
		StartCoroutine(animateDummyHUDOnScreen(totalAnimationDurationForSlidingHUD, dummyHUDDuration));
		
		float dragonDropInWaitTimer = totalAnimationDurationForSlidingHUD + dummyHUDDuration * 0.25f;
		float dragonAnimationDuration = 1.0f;
		StartCoroutine(animateDragonIn(dragonDropInWaitTimer, dragonAnimationDuration));
		
		float remainingDummyHUDWaitTimer = totalAnimationDurationForSlidingHUD + dummyHUDDuration * 0.75f;
		float remainingDummyHUDAnimationDuration = 0.5f;
		StartCoroutine(fadeRemainingDummyHUDIn(remainingDummyHUDWaitTimer, remainingDummyHUDAnimationDuration));
		
		float restartButtonWaitTimer = totalAnimationDurationForSlidingHUD + dummyHUDDuration;
		float restartButtonDurationAnimationDuration = 0.5f;
		StartCoroutine(fadeRestartButtonIn(restartButtonWaitTimer, restartButtonDurationAnimationDuration));

		// 2.125 + 0.5 + 0.25 = 2.875 after W, which is 0.25 s after the logo fade ends and the
		// same moment the dragon's 1 s animation ends.
		float loadStartScreenWaitTime = remainingDummyHUDWaitTimer + restartButtonDurationAnimationDuration + 0.25f;
		StartCoroutine(loadHomeScreenAfterDuration(loadStartScreenWaitTime));
	}
}
