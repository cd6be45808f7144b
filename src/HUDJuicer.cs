/*
 * Adds tween-based bounces to the HUD, pulsing and nudging the score holder and the coin streak
 * holder through Juicebox tweens. Each effect sets a busy flag and starts a coroutine that clears
 * the flag after the effect's length, so calls that arrive mid-effect are dropped rather than
 * stacked. Each up-and-back effect tweens out for half the duration, then a coroutine tweens it
 * back for the other half. Start must run first, because it captures the streak holder's resting
 * scale and the layout script, which supply the streak holder's return targets.
 */
using UnityEngine;
using System.Collections;

public class HUDJuicer : MonoBehaviour
{
	public GameObject healthBar;
	public GameObject scoreHolder;
	public GameObject coinStreakHolder;

	/// <summary>
	/// Separate flags let a score pulse and a score nudge run at the same time; both streak effects
	/// share a single flag.
	/// </summary>
	private bool coinHolderIsBouncing;
	private bool coinHolderIsAnimating;
	private bool coinStreakHolderIsAnimating;
	
	private LayoutUI layoutUIScript;

	private Vector3 coinStreakHolderOriginalScale;
	
	void Start()
	{
		layoutUIScript = GameObject.Find("UILayoutManager").GetComponent<LayoutUI>();
		coinStreakHolderOriginalScale = coinStreakHolder.transform.localScale;
	}

	public void bounceScoreHolder(float duration)
	{
		if (!coinHolderIsAnimating) {
			coinHolderIsAnimating = true;
			int bounceNumber = 3;
			// For example, a duration of 0.2 gives three pulses to 1.2 times the scale, each 0.1 s
			// up and 0.1 s back, and the flag clears after 0.6 s.
			StartCoroutine(bounceObject(scoreHolder, 1.2f, duration, bounceNumber));
			StartCoroutine(resetCoinHolderAnimationFlagAfterDuration(duration*bounceNumber));
		}
	}

	private IEnumerator bounceObject(GameObject gameObj, float scaleIncrease, float duration, int times)
	{
		for (int i = 0; i < times; i++) {
			// The loop waits the full duration, so each pulse has tweened back to its starting
			// scale before the next one reads it.
			runScaleAnimationOnObject(gameObj, duration, scaleIncrease);
			yield return new WaitForSeconds(duration);
		}
	}

	public void bounceScoreHolderDown(float duration)
	{
		if (!coinHolderIsBouncing) {
			coinHolderIsBouncing = true;
			runTogglePositionAnimation(scoreHolder, duration, new Vector3(0, -0.2f, 0));
			StartCoroutine(resetCoinHolderBounceFlagAfterDuration(duration));
		}
	}

	public void bounceStreakContainerInWithDuration(float duration)
	{
		if (!coinStreakHolderIsAnimating) {
			coinStreakHolderIsAnimating = true;
			// Starts from zero scale and overshoots up to the scale captured in Start.
			coinStreakHolder.transform.localScale = Vector3.zero;
			Juicebox.juice.TweenScale(coinStreakHolder, coinStreakHolderOriginalScale, duration, JuiceboxTween.overshootOut);
			StartCoroutine(resetCoinStreakHolderAnimationFlagAfterDuration(duration));
		}
	}

	public void bounceStreakContainer(float duration)
	{
		if (!coinStreakHolderIsAnimating) {
			coinStreakHolderIsAnimating = true;
			// Scales against the scale captured in Start, not the current one, so the holder
			// always settles back there.
			runScaleAnimationOnCoinStreakHolder(duration, 1.2f);
			runTogglePositionAnimationForCoinStreakContainer(duration, new Vector3(0, 0.2f));
			StartCoroutine(resetCoinStreakHolderAnimationFlagAfterDuration(duration));
		}
	}

	private IEnumerator resetCoinHolderAnimationFlagAfterDuration(float duration)
	{
		yield return new WaitForSeconds(duration);
		coinHolderIsAnimating = false;
	}

	private IEnumerator resetCoinStreakHolderAnimationFlagAfterDuration(float duration)
	{
		yield return new WaitForSeconds(duration);
		coinStreakHolderIsAnimating = false;
	}

	private IEnumerator resetCoinHolderBounceFlagAfterDuration(float duration)
	{
		yield return new WaitForSeconds(duration);
		coinHolderIsBouncing = false;
	}

	private void runScaleAnimationOnObject(GameObject target, float duration, float scaleFactor)
	{
		// Returns to whatever scale the target has when this is called.
		Vector3 originalScale = target.transform.localScale;
		Juicebox.juice.TweenScale(target, originalScale * scaleFactor, duration * 0.5f, JuiceboxTween.quadraticIn);
		StartCoroutine(animateScaleAfterDuration(target, originalScale, duration * 0.5f, duration * 0.5f));
	}

	private void runScaleAnimationOnCoinStreakHolder(float duration, float scaleFactor)
	{
		Vector3 originalScale = coinStreakHolderOriginalScale;
		Juicebox.juice.TweenScale(coinStreakHolder, originalScale * scaleFactor, duration*0.5f, JuiceboxTween.quadraticIn);
		StartCoroutine(animateScaleAfterDuration(coinStreakHolder, originalScale, duration*0.5f, duration*0.5f));
	}

	private void runTogglePositionAnimation(GameObject target, float duration, Vector3 shiftVector)
	{
		// Returns to whatever position the target has when this is called.
		Vector3 originalPosition = target.transform.position;
		Juicebox.juice.TweenPosition(target, originalPosition + shiftVector, duration * 0.5f, JuiceboxTween.quadraticIn);
		StartCoroutine(animatePositionAfterDuration(target, originalPosition, duration * 0.5f, duration * 0.5f));
	}

	private IEnumerator animateScaleAfterDuration(GameObject target, Vector3 scale, float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		Juicebox.juice.TweenScale(target, scale, animationDuration, JuiceboxTween.quadraticOut);
	}

	private IEnumerator animatePositionAfterDuration(GameObject target, Vector3 position, float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		Juicebox.juice.TweenPosition(target, position, animationDuration, JuiceboxTween.quadraticOut);
	}

	private void runTogglePositionAnimationForCoinStreakContainer(float duration, Vector3 shiftVector)
	{
		// Offsets from the layout script's streak container position instead of the transform's
		// current position.
		Juicebox.juice.TweenPosition(
										coinStreakHolder,
										layoutUIScript.currentStreakContainerPosition + shiftVector,
										duration * 0.5f,
										JuiceboxTween.quadraticIn
									);
		StartCoroutine(animateCoinStreakPositionAfterDuration(duration*0.5f, duration*0.5f));
	}

	private IEnumerator animateCoinStreakPositionAfterDuration(float waitDuration, float animationDuration)
	{
		yield return new WaitForSeconds(waitDuration);
		// The return target is read when the coroutine resumes, so a layout change during the
		// first half is picked up.
		Juicebox.juice.TweenPosition(coinStreakHolder, layoutUIScript.currentStreakContainerPosition, animationDuration, JuiceboxTween.quadraticOut);
	}
}
