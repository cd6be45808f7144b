/*
 * Builds a hidden copy of the start-screen HUD and animates it into view. Start reads the screen
 * size and saves the original scales. It then makes the logo and restart button clear and
 * zero-sized, puts the dragon above the screen at the Player's scale, and parks the sound toggle
 * off screen. prepareToShow loads saved scores into the digit counters and moves the containers
 * just past the screen edges. animateOffscreenItemsIn and the fade methods then bring everything
 * back to its saved place and scale. Start must run before any public method, and prepareToShow
 * before animateOffscreenItemsIn, because each step reads state the earlier one set.
 */
using UnityEngine;
using System.Collections;

public class StartScreenDummyHUD : MonoBehaviour {

	public GameObject highScoreContainer;
	public GameObject highStreakContainer;
	public GameObject previousScoreContainer;
	public GameObject treasureChest;
	public GameObject soundToggleContainer;
	public GameObject logo;
	public GameObject restartButton;
	public GameObject dummyDragon;

	/// <summary>
	/// World coordinates of the top-right screen corner. The code uses +x and -x as the right and
	/// left edges and +y and -y as the top and bottom, so for example x = 5 puts the left edge at
	/// -5.
	/// </summary>
	private Vector3 screenDimensions;

	/// <summary>
	/// Filled in Start before any shrinking, and used later as tween targets when the objects fade
	/// or scale back in.
	/// </summary>
	private Vector3 originalLogoScale;
	private Vector3 originalRestartButtonScale;
	private Vector3 originalDummyDragonScale;
	private Vector3 originalSoundToggleContainerScale;

	/// <summary>
	/// Both positions share one y and differ only in x: off screen is 0.5 past the right edge, on
	/// screen is 2.75 inside it.
	/// </summary>
	private Vector3 soundToggleContainerPositionOffScreen;
	private Vector3 soundToggleContainerPositionOnScreen;

	private Vector3 dragonStartingPosition;
	private Vector3 dragonStartingScale;
	/// <summary>
	/// Where animateDummyDragonIn tweens the dragon, filled once by getDragonTargetPosition.
	/// </summary>
	private Vector3 dragonTargetPosition;

	// Use this for initialization
	void Start () {
		Vector3 pixelDimensions = new Vector3(Screen.width,Screen.height,0);
		screenDimensions = Camera.main.ScreenToWorldPoint(pixelDimensions);

		// White with zero alpha, so fadeInAndScaleUpObject can later raise the alpha to 1 while
		// the scale grows back from zero.
		Color clearColor = new Color(1f, 1f, 1f, 0f);
		logo.renderer.material.color = clearColor;
		restartButton.renderer.material.color = clearColor;

		// These must be read before the next lines zero the scales, or the fade-in would tween to
		// a zero scale.
		originalLogoScale = logo.transform.localScale; 
		originalRestartButtonScale = restartButton.transform.localScale;

		logo.transform.localScale = Vector3.zero;
		restartButton.transform.localScale = Vector3.zero;

		originalDummyDragonScale = dummyDragon.transform.localScale; 
		dummyDragon.transform.localScale = originalDummyDragonScale;
		getDragonTargetPosition();
		// Needs an object tagged "Player". The dummy dragon starts at that scale, and
		// scaleDragonUp later tweens it to originalDummyDragonScale.
		dragonStartingScale = GameObject.FindGameObjectWithTag("Player").transform.localScale;
		dummyDragon.transform.localScale = dragonStartingScale;
		// Overwrites the position getDragonTargetPosition just set, placing the dragon above the
		// screen while keeping the same x.
		setupDragonPosition();


		// Saved here so animateSoundToggleContainerIn can undo the 0.88 scale set by the pause
		// variant.
		originalSoundToggleContainerScale = soundToggleContainer.transform.localScale;
		setupSoundToggleContainerPosition();
	}

	/// <summary>
	/// Puts each container just past the screen edge on its own side, so the matching animate...In
	/// call only has to slide it inward. The restart button goes straight to its final x, because
	/// it shows up by scaling, not sliding.
	/// </summary>
	void setupObjectPositions() {

		setupHighScoreContainerPosition();
		setupHighStreakContainerPosition();
		setupPreviousScoreContainerPosition();
		setupTreasureChestPosition();
		setupRestartButtonPosition();
	}

	void setupHighScoreContainerPosition() {

		// 1.9 past the left edge; animateHighScoreContainerIn moves it to 1.9 inside. For example,
		// with x = 5 it moves from -6.9 to -3.1.
		float newX = -screenDimensions.x - 1.9f;
		float newY = screenDimensions.y - 0.75f;

		highScoreContainer.transform.position = new Vector3(newX, newY, 0);
	}

	void setupHighStreakContainerPosition() {

		float newX = 0f;
		// 1.25 above the top edge; animateHighStreakContainerIn brings it down to 0.75 below the
		// top.
		float newY = screenDimensions.y + 1.25f;

		highStreakContainer.transform.position = new Vector3(newX, newY, 0);
	}

	void setupPreviousScoreContainerPosition() {

		float newX = screenDimensions.x + 1.9f;
		float newY = screenDimensions.y - 0.75f;

		previousScoreContainer.transform.position = new Vector3(newX, newY, 0);
	}

	void setupTreasureChestPosition() {

		// 1.1 past the left edge; animateTreasureChestIn brings it to 1.6 inside.
		float newX = -screenDimensions.x - 1.1f;
		float newY = -screenDimensions.y + 1.8f;
		
		treasureChest.transform.position = new Vector3(newX, newY, 0);
	}

	void setupSoundToggleContainerPosition() {

		float newX = screenDimensions.x + 0.5f;
		float newY = -screenDimensions.y + 1f;

		soundToggleContainerPositionOffScreen = new Vector3(newX, newY, 0);

		newX = screenDimensions.x - 2.75f;

		soundToggleContainerPositionOnScreen = new Vector3(newX, newY, 0);
	
		soundToggleContainer.transform.position = soundToggleContainerPositionOffScreen;
	}
	
	void setupRestartButtonPosition() {

		float newX = screenDimensions.x - 1.9f;

		restartButton.transform.position = new Vector3(newX, 0, 0);
	}

 	/// <summary>
 	/// Left-aligns the dragon with a 0.5 margin, at a height of twice its collider height. For
 	/// example, with a half width of 5 and a collider 1 wide and 0.8 tall: x = -5 + 0.5 + 0.5 = -4,
 	/// y = 1.6.
 	/// </summary>
 	void getDragonTargetPosition() {
		Vector3 pixelDimensions = new Vector3(Screen.width,Screen.height,0);
		float screenWidth = Camera.main.ScreenToWorldPoint(pixelDimensions).x * 2;

		Bounds playerBounds = dummyDragon.collider2D.bounds;
		float marginX = 0.5f;

		float newX = (-screenWidth * 0.5f) + (playerBounds.size.x * 0.5f) + marginX;
		float newY = playerBounds.size.y * 2;

		dummyDragon.transform.position = new Vector3(newX, newY, 0);

		dragonTargetPosition = new Vector3(newX, newY, 0);
	}

	void setupDragonPosition() {

		Vector3 pixelDimensions = new Vector3(Screen.width,Screen.height,0);
		float screenWidth = Camera.main.ScreenToWorldPoint(pixelDimensions).x * 2;
		float screenTop = Camera.main.ScreenToWorldPoint(pixelDimensions).y;

		Bounds dragonBounds = dummyDragon.collider2D.bounds;
		float marginX = 0.5f;

		// Same x formula as getDragonTargetPosition, so the later drop is purely vertical.
		float newX = (-screenWidth * 0.5f) + (dragonBounds.size.x * 0.5f) + marginX;
		// Above the top edge, so the dragon waits out of the run's view and drops in to its target
		// height.
		float newY = screenTop + (dragonBounds.size.y * 2);

		dummyDragon.transform.position = new Vector3(newX, newY, 0);
	}

	void animateHighScoreContainerIn(float duration) {

		// Only x changes; y is kept from wherever prepareToShow left the container.
		float newX = -screenDimensions.x + 1.9f;
		float newY = highScoreContainer.transform.position.y;

		Vector3 targetPosition = new Vector3(newX, newY, 0);

		Juicebox.juice.TweenPosition(highScoreContainer, targetPosition, duration, JuiceboxTween.overshootOut);
	}

	void animateHighStreakContainerIn(float duration) {
		
		float newX = highStreakContainer.transform.position.x;
		float newY = screenDimensions.y - 0.75f;
		
		Vector3 targetPosition = new Vector3(newX, newY, 0);
		
		Juicebox.juice.TweenPosition(highStreakContainer, targetPosition, duration, JuiceboxTween.overshootOut);
	}

	void animatePreviousScoreContainerIn(float duration) {

		float newX = screenDimensions.x - 1.9f;
		float newY = previousScoreContainer.transform.position.y;
		
		Vector3 targetPosition = new Vector3(newX, newY, 0);
		
		Juicebox.juice.TweenPosition(previousScoreContainer, targetPosition, duration, JuiceboxTween.overshootOut);
	}

	void animateTreasureChestIn(float duration) {

		float newX = -screenDimensions.x + 1.6f;
		float newY = treasureChest.transform.position.y;
		
		Vector3 targetPosition = new Vector3(newX, newY, 0);
		Juicebox.juice.TweenPosition(treasureChest, targetPosition, duration, JuiceboxTween.overshootOut);
	}

	/// <summary>
	/// Resets the scale and jumps off screen first, so the slide-in looks the same even after the
	/// pause variant shrank or moved the container.
	/// </summary>
	public void animateSoundToggleContainerIn(float duration) {

		soundToggleContainer.transform.localScale = originalSoundToggleContainerScale;
		soundToggleContainer.transform.position = soundToggleContainerPositionOffScreen;
		Juicebox.juice.TweenPosition(soundToggleContainer, soundToggleContainerPositionOnScreen, duration, JuiceboxTween.overshootOut);
	}

	/// <summary>
	/// Jumps straight to the saved position, with no tween.
	/// </summary>
	public void showSoundFXButtons() {

		soundToggleContainer.transform.position = soundToggleContainerPositionOnScreen;
	}

	public void hideSoundFXButtons() {

		soundToggleContainer.transform.position = soundToggleContainerPositionOffScreen;
	}

	/// <summary>
	/// The pause layout uses the top-left corner: scale 0.88, sliding from 0.8 above the top edge
	/// to 0.78 below it. The scale stays 0.88 until animateSoundToggleContainerIn restores it.
	/// </summary>
	public void animateSoundToggleContainerInForPause(float duration) {

		soundToggleContainer.transform.localScale = new Vector3(0.88f, 0.88f);


		float newX = -screenDimensions.x + 2.25f;
		Vector3 offscreenPos = new Vector3(newX, screenDimensions.y + 0.8f);
		Vector3 onscreenPos = new Vector3(newX, screenDimensions.y - 0.78f);

		soundToggleContainer.transform.position = offscreenPos;

		Juicebox.juice.TweenPosition(soundToggleContainer, onscreenPos, duration, JuiceboxTween.overshootOut);
	}

	/// <summary>
	/// Sends it back above the top edge but leaves the 0.88 scale in place.
	/// </summary>
	public void animateSoundToggleContainerOutForPause(float duration)
	{
		float newX = -screenDimensions.x + 2.25f;
		Vector3 offscreenPos = new Vector3(newX, screenDimensions.y + 0.8f);

		Juicebox.juice.TweenPosition(soundToggleContainer, offscreenPos, duration, JuiceboxTween.overshootOut);
	}

	public void animateSoundToggleContainerOut(float duration) {

		Juicebox.juice.TweenPosition(soundToggleContainer, soundToggleContainerPositionOffScreen, duration, JuiceboxTween.overshootOut);
	}

	/// <summary>
	/// Alpha goes to 1 and scale goes to targetScale over the same duration, so both finish
	/// together. A new TransformAnimator is made on each call.
	/// </summary>
	void fadeInAndScaleUpObject(GameObject obj, Vector3 targetScale, float duration) {
		
		TransformAnimator transformAnimator = new TransformAnimator();
		transformAnimator.animateGameObjectAlpha(obj, 1f, duration);

		Juicebox.juice.TweenScale(obj, targetScale, duration, JuiceboxTween.overshootOut);
	}

	public void prepareToShow() {

		// PlayerPrefs.GetInt returns 0 for keys that were never saved, so a fresh install shows
		// zeros.
		int highScore = PlayerPrefs.GetInt("BabyDragonHighScore");
		int previousScore = PlayerPrefs.GetInt("BabyDragonPreviousScore");
		int highStreak = PlayerPrefs.GetInt("DangerDragonHighStreak");
		
		CounterUI highScoreCounterUI = GameObject.FindGameObjectWithTag("High Score Digits").GetComponent<CounterUI>();
		highScoreCounterUI.reset();
		highScoreCounterUI.updateSpritesWithNumber(highScore);
		
		CounterUI highStreakCounterUI = GameObject.FindGameObjectWithTag("Dummy Coin Streak Digits").GetComponent<CounterUI>();
		highStreakCounterUI.reset();
		highStreakCounterUI.updateSpritesWithNumber(highStreak);
		// Only the streak counter also shifts its digits by the number's value.
		highStreakCounterUI.GetComponentInParent<CoinStreakDigitShifter>().triggerShiftForNumber(highStreak);
		
		CounterUI previousScoreCounterUI = GameObject.FindGameObjectWithTag("Dummy Previous Score Digits").GetComponent<CounterUI>();
		previousScoreCounterUI.reset();
		previousScoreCounterUI.updateSpritesWithNumber(previousScore);


		// Must come after the counters are filled and before animateOffscreenItemsIn, whose tweens
		// keep the off-screen coordinate set here.
		setupObjectPositions();
	}

	public void animateOffscreenItemsIn(float duration) {

		animateHighScoreContainerIn(duration);
		animateHighStreakContainerIn(duration);
		animatePreviousScoreContainerIn(duration);
		animateTreasureChestIn(duration);
		animateSoundToggleContainerIn(duration);
	}

	public void fadeDummyLogoIn(float duration) {

		fadeInAndScaleUpObject(logo, originalLogoScale, duration);
	}

	public void fadeRestartButtonIn(float duration) {

		fadeInAndScaleUpObject(restartButton, originalRestartButtonScale, duration);
	}

	public void fadeDummyDragonIn(float duration) {
	
		fadeInAndScaleUpObject(dummyDragon, originalDummyDragonScale, duration);
	}

	/// <summary>
	/// Splits the time: the position tween runs the full duration, while the scale tween starts
	/// after 25% of it. For example, duration 1 means the scale waits 0.25 s, runs 0.75 s, and both
	/// end together.
	/// </summary>
	public void animateDummyDragonIn(float duration) {

		Juicebox.juice.TweenPosition(dummyDragon, dragonTargetPosition, duration, JuiceboxTween.overshootOut);

		float waitPercent = 0.25f;
		StartCoroutine(scaleDragonUp(duration * waitPercent, duration * (1f - waitPercent)));
	}

	IEnumerator scaleDragonUp(float waitDuration, float animationDuration) {

		yield return new WaitForSeconds(waitDuration);

		Juicebox.juice.TweenScale(dummyDragon, originalDummyDragonScale, animationDuration, JuiceboxTween.overshootOut);
	}

	
}
