/*
 * Lays out the live start screen and later clears it away. Start plays the high-score sound and
 * animation if the saved high score rose and no AdMob interstitial is showing, then fills the
 * digit counters. Still in Start, it works out where the dragon will move and puts every element
 * on screen. The on-screen spots match those StartScreenDummyHUD animates toward.
 * animateItemsOffScreen sends the containers past the same edges the dummy starts from, fades and
 * shrinks the logo and restart button, and shrinks the dragon to 0.18 as it moves to its target.
 * executeDelayedStart repeats the high-score check without the ad guard.
 */
using UnityEngine;

public class StartScreenUIUpdater : MonoBehaviour {

	public GameObject dragon;
	public GameObject highScoreContainer;
	public GameObject previousScoreContainer;
	public GameObject restartButton;
	public GameObject coinStreakContainer;
	public GameObject logo;
	public GameObject treasureChest;
	public GameObject soundToggleContainer;
	public GameObject musicButton;
	public GameObject soundFXButton;
	public GameObject unlockablesGrid;

	public Sprite lowScoreConatiner;
	public Sprite medScoreConatiner;
	public Sprite highScoreConatiner;

	private Vector3 screenDimensions;
	private TransformAnimator transformAnimator;
	private Vector3 targetDragonPosition;

	private bool shouldPlayHighScoreSound;

	// Use this for initialization
	void Start () {
		Vector3 pixelDimensions = new Vector3(Screen.width,Screen.height,0);
		screenDimensions = Camera.main.ScreenToWorldPoint(pixelDimensions);

		transformAnimator = new TransformAnimator();
		// Set once here; it drives the alpha fades in animateLogoOut and animateTapToStartOut.
		transformAnimator.ease = Ease.EaseInBack;

		int highScore = PlayerPrefs.GetInt("BabyDragonHighScore");
		int prevHighScore = PlayerPrefs.GetInt("DangerDragonPreviousHighScore");

		// Needs an object named "AdMob Camera" with an AdMobInterstitialPlugin.
		bool admobIsShowing = GameObject.Find("AdMob Camera").GetComponent<AdMobInterstitialPlugin>().isShowing;

		if(admobIsShowing == false) {
			// Saving the current high score as the previous one means each new record is
			// celebrated once. For example, high 120 and previous 100 plays the sound and stores
			// 120, so the next Start compares 120 with 120 and stays quiet. While an ad shows,
			// nothing is written, so executeDelayedStart can still catch the rise.
			PlayerPrefs.SetInt("DangerDragonPreviousHighScore", highScore);
			if(highScore > prevHighScore) {
				SoundFXManager.playSound(SFXType.HighScore, 0.6f);
				GameObject.Find("High Score Animation Object").GetComponent<Animator>().Play("High Score Animation");
			}
		}

		int previousScore = PlayerPrefs.GetInt("BabyDragonPreviousScore");
		int highStreak = PlayerPrefs.GetInt("DangerDragonHighStreak");

		CounterUI highScoreCounterUI = GameObject.FindGameObjectWithTag("High Score Digits").GetComponent<CounterUI>();
		highScoreCounterUI.reset();
		highScoreCounterUI.updateSpritesWithNumber(highScore);

		CounterUI previousScoreCounterUI = GameObject.FindGameObjectWithTag("Previous Score Digits").GetComponent<CounterUI>();
		previousScoreCounterUI.reset();
		previousScoreCounterUI.updateSpritesWithNumber(previousScore);

		CounterUI highStreakCounterUI = GameObject.FindGameObjectWithTag("Coin Streak Digits").GetComponent<CounterUI>();
		highStreakCounterUI.reset();
		highStreakCounterUI.updateSpritesWithNumber(0);
		highStreakCounterUI.updateSpritesWithNumber(highStreak);
		highStreakCounterUI.GetComponentInParent<CoinStreakDigitShifter>().triggerShiftForNumber(highStreak);

		// Changes the dragon's scale for a moment, so it runs before setupPlayerPosition reads the
		// collider at the normal scale.
		getTargetDragonPosition();

		setupHighScoreContainerPosition();
		setupPreviousScoreContainerPosition();
		setupRestartButtonPosition();
		setupCoinStreakContainerPosition();
		setupTreasureChestPosition();
		setupPlayerPosition();
		setupSoundToggleContainerPosition();
	}

	/// <summary>
	/// Writes the new previous score before the if, but compares against the value read first, so a
	/// rise is still caught.
	/// </summary>
	public void executeDelayedStart() {


		int highScore = PlayerPrefs.GetInt("BabyDragonHighScore");
		int prevHighScore = PlayerPrefs.GetInt("DangerDragonPreviousHighScore");
		PlayerPrefs.SetInt("DangerDragonPreviousHighScore", highScore);
		if(highScore > prevHighScore) {
			SoundFXManager.playSound(SFXType.HighScore, 0.6f);
			GameObject.Find("High Score Animation Object").GetComponent<Animator>().Play("High Score Animation");
		}

	}

	void setupHighScoreContainerPosition() {

		float newX = -screenDimensions.x + 1.9f;
		float newY = screenDimensions.y - 0.75f;

		highScoreContainer.transform.position = new Vector3(newX, newY, 0);
	}

	void setupPreviousScoreContainerPosition() {
		
		float newX = screenDimensions.x - 1.9f;
		float newY = screenDimensions.y - 0.75f;
		
		previousScoreContainer.transform.position = new Vector3(newX, newY, 0);
	}

	void setupRestartButtonPosition() {

		float newX = screenDimensions.x - 1.9f;

		restartButton.transform.position = new Vector3(newX, 0, 0);
	}

	void setupCoinStreakContainerPosition() {

		float newY = screenDimensions.y - 0.75f;
		
		coinStreakContainer.transform.position = new Vector3(0, newY, 0);
	}

	void setupTreasureChestPosition() {

		float newX = -screenDimensions.x + 1.6f;
		float newY = -screenDimensions.y + 1.8f;
		
		treasureChest.transform.position = new Vector3(newX, newY, 0);
	}

	void setupSoundToggleContainerPosition() {
	
		float newX = screenDimensions.x  - 2.75f;
		float newY = -screenDimensions.y + 1f;

		soundToggleContainer.transform.position = new Vector3(newX, newY, 0);
	}

	/// <summary>
	/// Same formula as getTargetDragonPosition but with a 0.5 margin and the current scale, so the
	/// dragon starts a little to the left of its target.
	/// </summary>
	void setupPlayerPosition() {
		Vector3 pixelDimensions = new Vector3(Screen.width,Screen.height,0);
		float screenWidth = Camera.main.ScreenToWorldPoint(pixelDimensions).x * 2;

		Bounds playerBounds = dragon.collider2D.bounds;
		float marginX = 0.5f;

		float newX = (-screenWidth * 0.5f) + (playerBounds.size.x * 0.5f) + marginX;
		float newY = playerBounds.size.y * 2;

		dragon.transform.position = new Vector3(newX, newY, 0);
	}

	void animateCoinStreakContainerOffScreen(float duration) {
		
		float newX = coinStreakContainer.transform.position.x;
		float newY = screenDimensions.y + 1.25f;
		
		Vector3 targetPosition = new Vector3(newX,newY,0);
		
		// Exit tweens use overshootIn, while the dummy HUD's entry tweens use overshootOut.
		Juicebox.juice.TweenPosition(coinStreakContainer, targetPosition, duration, JuiceboxTween.overshootIn);
	}

	void animateHighScoreContainerOffScreen(float duration) {
	
		float newX = -screenDimensions.x - 1.9f;
		float newY = highScoreContainer.transform.position.y;
		
		Vector3 targetPosition = new Vector3(newX, newY, 0);
		
		Juicebox.juice.TweenPosition(highScoreContainer, targetPosition, duration, JuiceboxTween.overshootIn);
	}

	void animatePreviousScoreContainerOffScreen(float duration) {
		
		float newX = screenDimensions.x + 1.9f;
		float newY = previousScoreContainer.transform.position.y;
		
		Vector3 targetPosition = new Vector3(newX, newY, 0);
		
		Juicebox.juice.TweenPosition(previousScoreContainer, targetPosition, duration, JuiceboxTween.overshootIn);
	}

	void animateTreasureChestOffScreen(float duration) {
		
		float newX = -screenDimensions.x - 1.1f;
		float newY = treasureChest.transform.position.y;
		
		Vector3 targetPosition = new Vector3(newX, newY, 0);
		Juicebox.juice.TweenPosition(treasureChest, targetPosition, duration, JuiceboxTween.overshootIn);
	}

	void animateLogoOut(float duration) {

		transformAnimator.animateGameObjectAlpha(logo, 0f, duration);
		
		Juicebox.juice.TweenScale(logo, Vector3.zero, duration, JuiceboxTween.overshootIn);
	}

	void animateTapToStartOut(float duration) {
		
		transformAnimator.animateGameObjectAlpha(restartButton, 0f, duration);
		
		Juicebox.juice.TweenScale(restartButton, Vector3.zero, duration, JuiceboxTween.overshootIn);
	}
	
	void animateDragonScale(float duration) {
	
		// The same 0.18 that getTargetDragonPosition measures the collider at.
		Vector3 targetScale = new Vector3(0.18f, 0.18f, 0.18f);
		
		Juicebox.juice.TweenScale(dragon, targetScale, duration, JuiceboxTween.overshootIn);
	}

	void animateDragonPosition(float duration) {

		// A kinematic body ignores gravity and forces, so physics does not pull the dragon while
		// the tween sets its position.
		dragon.rigidbody2D.isKinematic = true;
		Juicebox.juice.TweenPosition(dragon, targetDragonPosition, duration, JuiceboxTween.overshootInOut);
	}

	void animateSoundToggleContainerOut(float duration) {
		
		float newX = screenDimensions.x + 0.5f;
		float newY = soundToggleContainer.transform.position.y;
		
		Vector3 targetPosition = new Vector3(newX, newY, 0);
		
		Juicebox.juice.TweenPosition(soundToggleContainer, targetPosition, duration, JuiceboxTween.overshootIn);
	}

	void getTargetDragonPosition() {
		Vector3 pixelDimensions = new Vector3(Screen.width,Screen.height,0);
		float screenWidth = Camera.main.ScreenToWorldPoint(pixelDimensions).x * 2;
		Vector3 originalPlayerScale = dragon.transform.localScale; 
		// The scale is set to 0.18 before the bounds are read and restored after, so the target
		// uses the size animateDragonScale shrinks to. For example, half width 5 and bounds 0.6
		// wide give x = -5 + 0.3 + 0.7 = -4.
		dragon.transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);

		Bounds playerBounds = dragon.collider2D.bounds;
		float marginX = 0.7f;
		
		float newX = (-screenWidth * 0.5f) + (playerBounds.size.x * 0.5f) + marginX;
		float newY = playerBounds.size.y * 2;
	
		targetDragonPosition = new Vector3(newX, newY, 0);
		dragon.transform.localScale = originalPlayerScale;
	}

	public void animateItemsOffScreen(float duration) {
		
		animateCoinStreakContainerOffScreen(duration);
		animateHighScoreContainerOffScreen(duration);
		animatePreviousScoreContainerOffScreen(duration);
		animateTreasureChestOffScreen(duration);
		animateLogoOut(duration);
		animateTapToStartOut(duration);
		animateDragonScale(duration);
		// The dragon's move runs 0.75 s longer than everything else; with duration 0.5 it takes
		// 1.25 s.
		animateDragonPosition(duration + 0.75f);

		animateSoundToggleContainerOut(duration);
	}

}
