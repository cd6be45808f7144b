/*
 * Toggles pause through the TimeManager on the GameController-tagged object when clicked. It shows
 * playSprite while paused and pauseSprite otherwise, and plays a sound on each toggle. The choice
 * comes from TimeManager.isPaused, not from the paused field, which only records the result after
 * each toggle.
 */
using UnityEngine;
using System.Collections;

public class PlayPauseButton : MonoBehaviour {

	public Sprite playSprite;
	public Sprite pauseSprite;
	public float easeInSeconds = 0.5f;

	public bool paused;
	private Vector3 originalScale;
	private Vector3 focusScale;
	private float scaleDuration;
	
	private TimeManager timeManager;

	void Start () {
		paused = false;
		scaleDuration = 0.25f;
		
		originalScale = transform.localScale;
		// The focus scale is 1.2 times the scale the object had at Start.
		focusScale = originalScale * 1.2f;

		timeManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<TimeManager>();
		if (timeManager == null) {
			Debug.Log("could not find time manager script in play pause button script.");
		}
    }

	void OnMouseUpAsButton(){
		togglePause ();
	}

	// MARK: Public Interace

	public void togglePause() {
		// If something else already paused the TimeManager, a click unpauses it.
		if (!timeManager.isPaused()) {
			paused = true;
			timeManager.pause();
		} else {
			paused = false;
			timeManager.unpause(0.25f, 0.5f);
		}
		
		// The sprite shows the action the next click will take: play while paused.
		GetComponent<SpriteRenderer>().sprite = paused ? playSprite : pauseSprite;
		SoundFXManager.playSound(SFXType.PlayPause);
	}

	// MARK: Private Helpers
	
	private void bounce() {
		scaleUp ();
		StartCoroutine(scaleDown(scaleDuration));
	}

	private void scaleUp() {
		Juicebox.juice.TweenScale(gameObject, focusScale, scaleDuration, JuiceboxTween.overshootOut);
	}

	IEnumerator scaleDown(float waitDuration) {
		yield return new WaitForSeconds(waitDuration);
		Juicebox.juice.TweenScale(gameObject, originalScale, scaleDuration, JuiceboxTween.overshootOut);
	}
}
