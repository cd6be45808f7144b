/*
 * Runs the play session. Health drains on a fixed-step cycle that shrinks over time, the score is
 * scaled by the current coin streak, and the health alarm sound and bar animation follow the
 * health level. It also places the player and an off-screen collider that ends the streak. Start
 * caches the scene objects that every other method uses, so it must run before any of them.
 * FixedUpdate drives health and the alarms on each physics step, and AddScore, incrementHealth,
 * incrementCoinStreak and resetCoinStreak are the public entry points. Score and streak are copied
 * into PlayerStatsManager as they change.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	public GameObject player;
	public int exTwoStreak;
	public int exFourStreak;
	public float gameOverWait;
	public float minDepleteCycle;
	public float depleteCycle;
	public float depleteCycleDecrease;
	public float healthAlertPercentage;
	public float healthMegaAlertPercentage;

	private bool gameOver;
	private bool restart;
	public int score;
	/// <summary>
	/// Counts fixed steps since the last point of health was lost and is compared against
	/// depleteCycle.
	/// </summary>
	private int healthCounter;
	public int currentStreak;
	public BoxCollider2D coinStreakEndCollider;

	private PlayerStatsManager statsManager;

	private PowerupManager powerupManager;

	private GameObject[] hpAnimators;

	private CounterUI coinHolderCounter;
	private CounterUI coinStreakCounter;

	private ScreenBounds screenBoundsColliderScript;

	private CoinStreakUI coinStreakUI;
	private HUDJuicer HUDJuicer;

	private Vector3 originalBackgroundPosition;

	private AlertSFXManager healthbarSFXManager;
	private HealthbarAlertAnimator healthbarAnimator;

	public int maxHealth = 100;
	public int currentHealth = 100;

	private Camera mainCamera;

	void Start()
	{
		healthbarAnimator = GameObject.Find("Health Bar").GetComponent<HealthbarAlertAnimator>();
		healthbarSFXManager = GetComponent<AlertSFXManager>();
		screenBoundsColliderScript = GetComponent<ScreenBounds>();

		statsManager = GetComponent<PlayerStatsManager>();
		if (statsManager == null) {
			Debug.Log("could not find the stats manager in the game controller script");
		}

		powerupManager = GameObject.FindGameObjectWithTag("PowerupManager").GetComponent<PowerupManager>();
		if (powerupManager == null) {
			Debug.Log("could not find powerup manager script in game controller script.");
		}

		Vector3 pixelDimensions = new Vector3(Screen.width, Screen.height, 0);
		// setupPlayerPosition must run first, because it fills mainCamera, which
		// setupCoinStreakEndCollider reads.
		setupPlayerPosition(pixelDimensions);
		setupCoinStreakEndCollider(pixelDimensions);

		hpAnimators = GameObject.FindGameObjectsWithTag("HPAnimator");
		if (hpAnimators == null) {
			Debug.Log("could not find the hp animator object in the game controller script");
		}

		coinHolderCounter = GameObject.FindGameObjectWithTag("Coin Holder Digits").GetComponent<CounterUI>();
		coinHolderCounter.reset();
		coinHolderCounter.updateSpritesWithNumber(0);

		coinStreakCounter = GameObject.FindGameObjectWithTag("Coin Streak Digits").GetComponent<CounterUI>();
		coinStreakCounter.reset();

		currentHealth = maxHealth;

		// Records the starting score as the previous score and counts this session as one game
		// played.
		statsManager.setPreviousScore(score);
		statsManager.incrementGamesPlayed();

		coinStreakUI = GameObject.Find("Coin Streak UI").GetComponent<CoinStreakUI>();

		HUDJuicer = GameObject.Find("HUDJuicer").GetComponent<HUDJuicer>();
	}

	public void prepareForRestart()
	{
		// Zero health makes the next FixedUpdate take the explode path.
		currentHealth = 0;
	}

	void FixedUpdate()
	{
		if (shouldDepleteHealth()) {
			depleteHealth();
		}

		// The check comes before the increment. With depleteCycle 10, the first point is lost on
		// the 11th step. The cycle then drops by depleteCycleDecrease, for example to 9, and the
		// next loss comes 9 steps later.
		healthCounter++;

		// This runs on every fixed step while health is at or below zero and player is set, not
		// just once.
		if (currentHealth <= 0 && player) {
			player.GetComponent<DragonControl>().NoHealthExplode();
			healthbarSFXManager.stopPlayingAlert();
		}

		playHealthAlertIfNecessary();
		animateHealthbarIfNecessary();

	}

	private void playHealthAlertIfNecessary()
	{
		// The thresholds are fractions scaled by 100, so they act as points on a 100-point bar.
		// With 0.3 and 0.1, health from 11 to 30 plays the normal alert, 1 to 10 plays the mega
		// alert, and 0 or anything above 30 stops it.
		if (currentHealth > 0 && currentHealth <= healthMegaAlertPercentage * 100) {
			healthbarSFXManager.startPlayingMegaAlert();
		}
		else if (currentHealth > healthMegaAlertPercentage * 100 && currentHealth <= healthAlertPercentage * 100) {
			healthbarSFXManager.startPlayingAlert();
		}
		else {
			healthbarSFXManager.stopPlayingAlert();
		}
	}

	private void animateHealthbarIfNecessary()
	{
		// Uses the same bands as the alert sound, so the bar animation and the sound change
		// together.
		if (currentHealth > 0 && currentHealth <= healthMegaAlertPercentage * 100) {
			healthbarAnimator.useMegaAlert = true;
			healthbarAnimator.startAnimating();
		}
		else if (currentHealth > healthMegaAlertPercentage * 100 && currentHealth <= healthAlertPercentage * 100) {
			healthbarAnimator.useMegaAlert = false;
			healthbarAnimator.startAnimating();
		}
		else {
			healthbarAnimator.stopAnimating();
		}
	}

	public void AddScore (int newScoreValue)
	{
		// Nothing is scored once player is unset.
		if (player) {
			// For example, with exTwoStreak 5, exFourStreak 10 and a streak of 7, the multiplier
			// is 2, so a value of 1 adds 2.
			int scoreToAdd = newScoreValue * scoreMultiplierForCurrentStreak();
			score += scoreToAdd;
			coinHolderCounter.updateSpritesWithNumber(score);
			statsManager.setPreviousScore(score);
			statsManager.setScore(score);
		}
	}

	public void incrementHealth(int amount)
	{
		playHPAnimation();
		currentHealth += amount;
		// Caps at 100 whatever maxHealth is. The HP animation plays even when the cap leaves
		// health unchanged.
		if (currentHealth > 100) {
			currentHealth = 100;
		}
	}

	public void playHPAnimation()
	{
		for (int i = 0; i < hpAnimators.Length; i++) {
			hpAnimators[i].GetComponent<Animator>().Play("HP");
		}
	}

	public void incrementCoinStreak()
	{
		int originalStreak = currentStreak;
		currentStreak++;
		coinStreakCounter.updateSpritesWithNumber(currentStreak);
		// The first coin of a streak scales the container in from zero, and later coins pulse it.
		// The coin that makes the streak exactly exTwoStreak is the exception: it only plays the
		// sound.
		if (originalStreak == 0) {
			HUDJuicer.bounceStreakContainerInWithDuration(0.3f);
		}
		else if (currentStreak < exTwoStreak || currentStreak > exTwoStreak) {
			HUDJuicer.bounceStreakContainer(0.3f);
		}
		playStreakSoundIfNecessary();
		statsManager.setStreak(currentStreak);
	}

	public void playStreakSoundIfNecessary()
	{
		// Sounds fire only on the exact step where the streak equals a threshold, not on every
		// coin above it.
		if (currentStreak == exTwoStreak) {
			SoundFXManager.playSound(SFXType.CoinMultiplierEx2);
		}
		else if (currentStreak == exFourStreak) {
			SoundFXManager.playSound(SFXType.CoinMultiplierEx4);
		}
	}

	public void resetCoinStreak()
	{
		// The streak, and with it the score multiplier, drops to zero at once. The digit sprites
		// are cleared only after the 0.25 s bounce-out, by the coroutine.
		currentStreak = 0;
		float duration = 0.25f;
		coinStreakUI.bounceOutWithDuration(duration);
		StartCoroutine(resetStreakCounterAfterDuration(duration));
	}

	private IEnumerator resetStreakCounterAfterDuration(float duration)
	{
		yield return new WaitForSeconds(duration);
		coinStreakCounter.reset();
	}

	private bool hasCurrentStreak()
	{
		bool result = false;
		if (currentStreak != 0) {
			result = true;
		}
		return result;
	}

	public int scoreMultiplierForCurrentStreak()
	{
		int scoreMultiplier = 1;
		// Below exTwoStreak gives 1, from exTwoStreak up to but not including exFourStreak gives
		// 2, and exFourStreak or more gives 4.
		if (currentStreak >= exTwoStreak && currentStreak < exFourStreak) {
			scoreMultiplier = 2;
		}
		else if (currentStreak >= exFourStreak) {
			scoreMultiplier = 4;
		}
		return scoreMultiplier;
	}

	private void depleteHealth()
	{
		// GetType is compared exactly, so only an InvincibilityPowerup instance itself, not a
		// subclass, pauses the drain.
		if (powerupManager.dragonPowerup() != null && powerupManager.dragonPowerup().GetType() == typeof(AssemblyCSharp.InvincibilityPowerup)) {
			return;
		}
		// The drain never takes health below zero.
		currentHealth = currentHealth > 0 ? currentHealth - 1 : currentHealth;
	}

	private bool shouldDepleteHealth()
	{
		bool result = false;
		if (healthCounter >= depleteCycle) {
			result = true;
			healthCounter = 0;
			// The cycle shrinks only while it is above minDepleteCycle, so the last step can land
			// under the minimum. For example, 5.5 with a decrease of 1 and a minimum of 5 becomes
			// 4.5 and then stays there.
			depleteCycle = depleteCycle > minDepleteCycle ? depleteCycle - depleteCycleDecrease : depleteCycle;
		}
		return result;
	}

	private void setupPlayerPosition(Vector3 pixelDimensions)
	{
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
		if (mainCamera) {
			// The world x of the top-right pixel, doubled, is taken as the full width. This
			// matches the view only when the camera is centered on x = 0.
			float screenWidth = mainCamera.ScreenToWorldPoint(pixelDimensions).x * 2;
			var playerBounds = getPlayerBounds();
			float distancePastEdge = 0.7f;
			// The left edge plus half the player width plus 0.7 puts the player's left side 0.7
			// inside the edge. The y position is twice the player's height.
			float xPosition = -screenWidth * 0.5f + playerBounds.size.x * 0.5f + distancePastEdge;
			float yPosition = playerBounds.size.y * 2;
			if (player) {
				player.transform.position = new Vector3(xPosition, yPosition, 0);
			}
		}
	}

	private void updateObjectPositions()
	{
		Vector3 pixelDimensions = new Vector3(Screen.width, Screen.height, 0);
		setupPlayerPosition(pixelDimensions);
		setupCoinStreakEndCollider(pixelDimensions);
		screenBoundsColliderScript.updateObjectPositions();
	}

	public void updateUIForOrientationChange()
	{
		updateObjectPositions();
	}
	
	public void cameraSizeChange()
	{
		// Screens 400 pixels wide or narrower get orthographic size 8, which shows more world
		// vertically than the size 5 used on wider screens.
		if (Screen.width > 400) {
			Camera.main.orthographicSize = 5;
		}
		else if (Screen.width <= 400) {
			Camera.main.orthographicSize = 8;
		}
	}

	private bool currentOrientationIsLandscape()
	{
		return Screen.width > Screen.height;
	}

	private void setupCoinStreakEndCollider(Vector3 pixelDimensions)
	{
		float screenHeight = mainCamera.ScreenToWorldPoint(pixelDimensions).y * 2;
		float screenWidth = mainCamera.ScreenToWorldPoint(pixelDimensions).x * 2;
		// The width is the gap from the left screen edge to the player's left side. For example, a
		// half-width of 5 and a player min x of -3.8 give 1.2, and the center offset x becomes -5
		// - 1.2 = -6.2.
		float colliderWidth = Mathf.Abs(screenWidth * 0.5f + getPlayerBounds().min.x);
		coinStreakEndCollider.size = new Vector2(colliderWidth, screenHeight);
		coinStreakEndCollider.center = new Vector2(-screenWidth*0.5f - colliderWidth, 0);
	}

	private Bounds getPlayerBounds()
	{
		var playerBounds = new Bounds();
		// Looks the player up by tag on each call instead of using the player field. With no
		// Player-tagged object, the result is an empty Bounds at the origin with zero size.
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject) {
			playerBounds = playerObject.collider2D.bounds;
		}
		return playerBounds;
	}
}
