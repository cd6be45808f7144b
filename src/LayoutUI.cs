/*
 * Places the heads-up display elements against the visible world bounds at startup, then moves the
 * coin streak display whenever the streak multiplier changes. Start caches the GameController and
 * the screen's corner in world units, then setupUI places each element from that corner. The
 * play/pause button, health bar and coin holder are first put off screen, then either tweened or
 * snapped to their target, depending on shouldAnimateIn. A tween adds a UnityTween component and
 * starts a coroutine that snaps the object to its target after the same duration and removes the
 * component. Update reads the GameController every frame, so getGameControllerScript must find it.
 */
using UnityEngine;
using System.Collections;

public class LayoutUI : MonoBehaviour {

    public GameObject playPauseButton;
    public GameObject coinHolderObject;
    public GameObject coinStreakObject;
	public GameObject healthBarObject;

	public GameObject leftHPIndicator;
	public GameObject rightHPIndicator;

	public GameObject powerupAccessoryView;

	public bool shouldAnimateIn = false;
    /// <summary>
    /// World position of the screen's top-right pixel corner; the placements below treat +x/+y as
    /// the right and top edges and -x/-y as the left and bottom edges.
    /// </summary>
    private Vector3 screenDimensions;
    private GameController gameController;

    /// <summary>
    /// Multiplier the streak display was last moved for; starting at 1 means the first change away
    /// from 1 causes a move.
    /// </summary>
    private int recordedCoinStreakMultiplier;
	private TransformAnimator transformAnimator;
	/// <summary>
	/// Position last assigned to the coin streak display, set when it is placed and when each move
	/// tween starts, so it holds the tween's destination rather than where the object is mid-tween.
	/// </summary>
	public Vector3 currentStreakContainerPosition;

	void Start () {
        recordedCoinStreakMultiplier = 1; // start at 1, see Update() function

		transformAnimator = new TransformAnimator();
		transformAnimator.ease = Ease.EaseOutBack;

		// Order matters: getScreenDimensions must run before setupUI, because every placement is
		// derived from screenDimensions.
		getGameControllerScript ();
		getScreenDimensions ();
		setupUI ();
    }

    void Update() {

		// if we get a different coin streak multipler, move the UI up a level.
        if (shouldUpdateCoinStreakObjectPosition())
        {
            // The new multiplier is recorded before moving, because updateCoinStreakObjectPosition
            // picks its direction from this recorded value.
            recordedCoinStreakMultiplier = gameController.scoreMultiplierForCurrentStreak();
            updateCoinStreakObjectPosition();
        }
    }
		
	private void getGameControllerScript() {
		GameObject gameControllerObject = GameObject.FindWithTag("GameController");
		if (gameControllerObject != null) {
			gameController = gameControllerObject.GetComponent<GameController>();
		}
		if (gameController == null) {
			Debug.Log("Cannot find 'Game Controller' script in CoinStreakCounterUI script.");
		}
	}

	private void getScreenDimensions() {
		Vector3 screenData = new Vector3(Screen.width, Screen.height, 0);
		// Converting the screen size in pixels gives the top-right corner in world units; this
		// needs a camera tagged MainCamera.
		screenDimensions = Camera.main.ScreenToWorldPoint(screenData);
	}

	private void setupUI() {
		animatePlayPauseButtonIn ();
		setPowerupAccessoryViewPosition ();
		animateHealthBarIn ();
		animateCoinHolderIn ();
		setLeftAndRightHPIndicatorPositions ();
		setCoinStreakDisplayPosition ();
	}

	// MARK: 1. Play/Pause Button

	private void animatePlayPauseButtonIn() {
		// Example: with a corner at (4, 3) the button's target is (-3.25, 2.25), and it starts 1
		// unit further left at (-4.25, 2.25).
		float idealControlPlacementX = -screenDimensions.x + 0.75f;
		float idealControlPlacementY = screenDimensions.y - 0.75f;
		
		Vector3 offScreenPosition = new Vector3(idealControlPlacementX - 1f, idealControlPlacementY, 0);
		playPauseButton.transform.position = offScreenPosition;

		Vector3 targetPosition = new Vector3 (idealControlPlacementX, idealControlPlacementY, 0);
		// When not animating, the target overwrites the off-screen position in the same frame, so
		// the button is never seen off screen.
		if (shouldAnimateIn) {
			addTweenComponentAndFinalizePosition(playPauseButton, targetPosition, 0.5f);
		} else {
			playPauseButton.transform.position = targetPosition;
		}
	}

	// MARK: Powerup Accessory View

	private void setPowerupAccessoryViewPosition() {
		// Same height as the play/pause button, and always placed directly with no animation.
		float idealControlPlacementX = -screenDimensions.x + 0.75f + 1.5f; // 1.5 points to the right of play/pause button
		float idealControlPlacementY = screenDimensions.y - 0.75f;

		powerupAccessoryView.transform.position = new Vector3(idealControlPlacementX, idealControlPlacementY, 0);
	}

	// MARK: 2. Health Bar

	private void animateHealthBarIn() {
		float idealControlPlacementY = screenDimensions.y - 0.05f;

		// Starts centred at x 0, 1.5 units above the top edge, and ends 0.05 below the top edge.
		Vector3 offScreenPosition = new Vector3(0, screenDimensions.y + 1.5f, 0);
		healthBarObject.transform.position = offScreenPosition;

		Vector3 targetPosition = new Vector3 (0, idealControlPlacementY, 0);
		if (shouldAnimateIn) {
			addTweenComponentAndFinalizePosition(healthBarObject, targetPosition, 0.5f);
		} else {
			healthBarObject.transform.position = targetPosition;
		}
	}

	private void setLeftAndRightHPIndicatorPositions() {
		float idealControlPlacementY = screenDimensions.y - 0.7f;

		// These x values are fixed and do not depend on screenDimensions, so the indicators keep
		// their place whatever the screen width.
		leftHPIndicator.transform.position = new Vector3(-2.85f, idealControlPlacementY, 0);
		rightHPIndicator.transform.position = new Vector3(2.85f, idealControlPlacementY, 0);
	}

	// MARK: 3. Coin Holder

	private void animateCoinHolderIn() {
		float idealControlPlacementX = screenDimensions.x - 1.9f;
		float idealControlPlacementY = screenDimensions.y - 0.75f;

		// Example: a corner x of 4 gives a target x of 2.1 and a start x of 5.1, 3 units to the
		// right.
		Vector3 offScreenPosition = new Vector3(idealControlPlacementX + 3, idealControlPlacementY, 0);
		coinHolderObject.transform.position = offScreenPosition;

		Vector3 targetPosition = new Vector3 (idealControlPlacementX, idealControlPlacementY, 0);
		if (shouldAnimateIn) {
			addTweenComponentAndFinalizePosition(coinHolderObject, targetPosition, 0.5f);
		} else {
			coinHolderObject.transform.position = targetPosition;
		}
	}

	// MARK: 4. Coin Streak Display
	private void setCoinStreakDisplayPosition() {
		float idealControlPlacementX = -screenDimensions.x + 1f;
		float idealControlPlacementY = -screenDimensions.y + 0.75f;

		// The display is centred at x 0 and sits 0.75 above the bottom edge; the same position is
		// stored in currentStreakContainerPosition.
		Vector3 targetPosition = new Vector3(0, idealControlPlacementY, 0);
		coinStreakObject.transform.position = targetPosition;
		currentStreakContainerPosition = targetPosition;
	}

	// MARK: - Coin Streak Object

	private bool shouldUpdateCoinStreakObjectPosition() {
		// A move is requested only when the controller's multiplier differs from the recorded one,
		// and never while it is 4. Example: recorded 1, controller 2 gives true; recorded 3,
		// controller 4 gives false, so the recorded value stays 3.
		bool shouldUpdate = !(recordedCoinStreakMultiplier == gameController.scoreMultiplierForCurrentStreak());
		if (gameController.scoreMultiplierForCurrentStreak() == 4) {
			shouldUpdate = false;
		}
		return shouldUpdate;
	}

	private void updateCoinStreakObjectPosition() {
		// Moves down 0.65 when the multiplier falls back to 1 and up 0.65 otherwise, so a streak
		// reset returns it to where it started.
		float coinStreakCounterUp = (recordedCoinStreakMultiplier == 1) ? -0.65f : 0.65f; // negated because you want it to go right back where it started
		
		// The offset is added to the object's current transform position, not to
		// currentStreakContainerPosition.
		Vector3 originalPosition = coinStreakObject.transform.position;
		Vector3 targetPosition = new Vector3 (originalPosition.x, originalPosition.y + coinStreakCounterUp, 0);

		currentStreakContainerPosition = targetPosition;
		// The move lasts 0.30 seconds and uses the overshootOut ease.
		Juicebox.juice.TweenPosition(coinStreakObject, targetPosition, 0.30f, JuiceboxTween.overshootOut);
	}

	// MARK: - Tween Component Functions

	private void addTweenComponentAndFinalizePosition(GameObject gameObj, Vector3 targetPosition, float animationDuration) {
		// The coroutine waits for the same duration as the tween and then sets the exact target,
		// so the final position does not depend on where the tween stopped.
		addUnityTweenComponent (gameObj, targetPosition, animationDuration);
		StartCoroutine(finalizeGameObjectPosition(gameObj, targetPosition, animationDuration));
	}

	private void addUnityTweenComponent(GameObject gameObj, Vector3 targetPosition, float animationDuration) {
		TweenPositionObject positionObj = new TweenPositionObject();
		positionObj.tweenValue = targetPosition;
		positionObj.totalTime = animationDuration; // according to docs, in seconds
		positionObj.ease = Ease.EaseOutCubic;
		TweenPositionObject[] tweenPositionArray = new TweenPositionObject[]{positionObj};
		gameObj.AddComponent<UnityTween>();
		UnityTween tweenComponent = gameObj.GetComponent<UnityTween>();
		// The tween gets a single target in a one-element array and uses the EaseOutCubic ease.
		tweenComponent.positions = tweenPositionArray;
	}
	
	IEnumerator finalizeGameObjectPosition(GameObject gameObj, Vector3 finalizedPosition, float waitDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		gameObj.transform.position = finalizedPosition;
		UnityTween tweenComponent = gameObj.GetComponent<UnityTween> ();
		if (tweenComponent != null) {
			tweenComponent.enabled = false;
			// Destroy takes effect only later in the frame, so the component is disabled first to
			// stop it from running until then.
			Destroy(tweenComponent);
		}
	}
}
