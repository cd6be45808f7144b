/*
 * Each frame, compares GameController's streak multiplier with the last one seen. When it changes,
 * swaps the holder sprite and, if the new multiplier is above 1, bounces the score holder through
 * HUDJuicer.
 */
using UnityEngine;
using System.Collections;

public class CoinHolderUpdater : MonoBehaviour {

	public Sprite exOneHolder;
	public Sprite exTwoHolder;
	public Sprite exFourHolder;

	private GameController gameController;
	private int recordedCoinStreakMultiplier;

	private HUDJuicer HUDJuicer;

	// Use this for initialization
	void Start () {
		getGameControllerScript ();
		// Starting at 1 means no sprite swap happens until the multiplier first differs from 1.
		recordedCoinStreakMultiplier = 1;
		this.HUDJuicer = GameObject.Find ("HUDJuicer").GetComponent<HUDJuicer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (shouldUpdateCoinHolderSprite ()) {

			recordedCoinStreakMultiplier = gameController.scoreMultiplierForCurrentStreak ();

			GetComponent<SpriteRenderer>().sprite = spriteForMultiplier (recordedCoinStreakMultiplier);

			if(recordedCoinStreakMultiplier > 1)
			{
				this.HUDJuicer.bounceScoreHolder(0.3f);
			} 
		}
	}

	private void runScaleAnimationOnObject(GameObject target)
	{
		// The scale is captured before tweening up by 0.1 on each axis, so the delayed tween
		// returns the object to its pre-animation size after 0.15 s.
		Vector3 originalScale = target.transform.localScale;
		Vector3 extraScale = new Vector3 (0.1f, 0.1f, 0.1f);
		float duration = 0.15f;
		Juicebox.juice.TweenScale (target, originalScale + extraScale, duration, JuiceboxTween.overshootOut);
		StartCoroutine(animateScaleAfterDuration(target, originalScale, duration));
	}

	private IEnumerator animateScaleAfterDuration(GameObject target, Vector3 scale, float duration)
	{
		yield return new WaitForSeconds (duration);
		Juicebox.juice.TweenScale (target, scale, duration, JuiceboxTween.overshootOut);
	}

	private void getGameControllerScript()
	{
		GameObject controller = GameObject.FindWithTag ("GameController");
		
		if (controller != null) {
			gameController = controller.GetComponent<GameController>();
		}
		
		if (gameController == null) {
			Debug.Log("Cannot find 'Game Controller' script in CoinStreakCounterUI script.");
		}
	}

	private bool shouldUpdateCoinHolderSprite()
	{
		return recordedCoinStreakMultiplier != gameController.scoreMultiplierForCurrentStreak ();
	}

	private Sprite spriteForMultiplier(int multiplier)
	{
		// Only 1 and 2 have their own sprites; any other multiplier, such as 3 or 4, uses
		// exFourHolder.
		switch(multiplier)
		{
			case 1:
			return exOneHolder;
			
			case 2:
			return exTwoHolder;
			
			default:
			return exFourHolder;
		}
	}
}
