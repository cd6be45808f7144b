/*
 * Shows and hides the grid of unlockable icons together with each icon's paired object. show
 * enables the renderers, then a coroutine tweens each icon from zero to its previous scale and
 * each paired object to 0.22, starting them a moment apart. If an item was queued with
 * bounceUnlockableOnNextShow, that item then bounces three times. The coroutine then clears
 * animating and runs any hide requested meanwhile. hide is refused while animating, and tryToHide
 * defers it until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnlockableGrid : MonoBehaviour {

private UnlockablesManager unlockablesManager;

/// <summary>
/// Set by tryToHide when hide was refused, and consumed at the end of the show coroutine.
/// </summary>
private bool wantsToHide;
private GameObject unlockableToBounce;

/// <summary>
/// True from show until the show coroutine finishes. Both show and hide return false during this
/// time.
/// </summary>
public bool animating;
public bool isHidden;

void Awake() {
	isHidden = true;
}

void Start() {
	makeUnlockableIconsVisible(false);
}

/// <summary>
/// Looked up on first use and cached, since Start calls into it through makeUnlockableIconsVisible.
/// </summary>
private void getUnlockablesManager() {
	if(unlockablesManager == null) { 
		unlockablesManager = GameObject.Find("Unlockables Manager").GetComponent<UnlockablesManager>();
	} 
}


private void makeUnlockableIconsVisible(bool visible) {

	getUnlockablesManager();

	foreach(GameObject unlockObj in unlockablesManager.unlockableObjects()) {

		unlockObj.GetComponent<SpriteRenderer>().enabled = visible;
		unlockObj.GetComponent<PairedObject>().pariedObject.GetComponent<SpriteRenderer>().enabled = visible;

	}
}

	private IEnumerator scaleUnlockablesInWithDuration(float duration) {

		getUnlockablesManager();

		// Each icon's scale is saved before it is zeroed, so the tween can grow it back to its
		// authored size.
		Dictionary<GameObject, Vector3> objScaleDictionary = new Dictionary<GameObject, Vector3>();
		// A very short stagger between icons, so the grow tweens start almost together but in list
		// order.
		float unlockableScaleInDuration = 0.0005f;

		foreach(GameObject unlockObj in unlockablesManager.unlockableObjects()) {

			Vector3 originalScale = unlockObj.transform.localScale;
			objScaleDictionary[unlockObj] = originalScale;
			unlockObj.transform.localScale = new Vector3(0, 0, 0);
			unlockObj.GetComponent<PairedObject>().pariedObject.transform.localScale = new Vector3(0, 0, 0);
		}

		foreach(GameObject unlockObj in unlockablesManager.unlockableObjects()) {
			
			
			Juicebox.juice.TweenScale(unlockObj, objScaleDictionary[unlockObj], duration, JuiceboxTween.overshootOut);
			Juicebox.juice.TweenScale(unlockObj.GetComponent<PairedObject>().pariedObject, new Vector3(0.22f, 0.22f, 0.22f), 	duration, JuiceboxTween.overshootOut);

			yield return new WaitForSeconds(unlockableScaleInDuration);
		}
		
		// Waits a full duration after the last tween starts, so every grow has finished before any
		// bounce.
		yield return new WaitForSeconds(duration);

		float bounceDuration = 0.25f;		
		// The first call reports whether an item is queued. With one, there are three bounces of
		// 0.25 s each, 0.75 s in all.
		if(bounceUnlockedItem(1.5f, bounceDuration)) {
			yield return new WaitForSeconds(bounceDuration);

			for(int i = 0; i < 2; i++) {
				bounceUnlockedItem(1.5f, bounceDuration);
				yield return new WaitForSeconds(bounceDuration);
			}

			// Clearing the target means later shows do not bounce unless a new item is queued.
			unlockableToBounce = null;
		}

		animating = false;

		if(wantsToHide) {
			wantsToHide = false;
			hide();
		}
	}

	private bool bounceUnlockedItem(float scaleFactor, float duration) {
		
		bool bounce = false;
		if(unlockableToBounce != null) {
			runScaleAnimationOnObject(unlockableToBounce, duration, scaleFactor);
			bounce = true;
		}

		return bounce;
	}

	private void runScaleAnimationOnObject(GameObject target, float duration, float scaleFactor) {
		
		// Grows the item to 1.5 times its scale in half the duration, then shrinks it back in the
		// other half. For example, scale 1 goes to 1.5 in 0.125 s and back to 1 in 0.125 s.
		Vector3 startScale = target.transform.localScale;
		Juicebox.juice.TweenScale(target, startScale * scaleFactor, duration * 0.5f, JuiceboxTween.quadraticIn);

		StartCoroutine(animateScaleAfterDuration(target, startScale, duration * 0.5f, duration * 0.5f));
	}

	private IEnumerator animateScaleAfterDuration(GameObject target, Vector3 scale, float waitDuration, float animationDuration) {
		yield return new WaitForSeconds(waitDuration);
		Juicebox.juice.TweenScale(target, scale, animationDuration, JuiceboxTween.quadraticOut);
	}

	/// <summary>
	/// Returns false without doing anything while a show is still running.
	/// </summary>
	public bool show() {
	
		bool returnValue = false;
		if(!animating) {
			animating = true;
			isHidden = false;
			makeUnlockableIconsVisible(true);
			StartCoroutine(scaleUnlockablesInWithDuration(0.25f));

			returnValue = true;
		}
		return returnValue;
	}

	/// <summary>
	/// Hiding has no animation: it marks the grid hidden and disables the renderers.
	/// </summary>
	public bool hide() {
		
		bool returnValue = false;
		if(!animating) {
			isHidden = true;
			makeUnlockableIconsVisible(false);
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// If the grid is mid-show, the hide is remembered and runs when the show coroutine ends.
	/// </summary>
	public void tryToHide() {
		if(!hide()) {
			wantsToHide = true;
		}
	}

	/// <summary>
	/// Must be called before show, because the show coroutine reads the target only after its grow
	/// tweens end.
	/// </summary>
	public void bounceUnlockableOnNextShow(GameObject unlockable) {
		unlockableToBounce = unlockable;
	}

}
