/*
 * Each tap slides the object named Sound Toggles 3 units right while fading the Logo to alpha 0,
 * or back left while fading it to 1. Both moves last 0.5 s. canAnimate drops taps while a move is
 * running, and flag alternates the direction. When a move ends, the toggles snap to the exact
 * target and the tween components on both objects are destroyed.
 */
using UnityEngine;
using System.Collections;

public class TweenTest : MonoBehaviour {

	private TransformAnimator transformAnimator;
	private bool flag;
	private GameObject soundToggles;
	private bool canAnimate;

	// Use this for initialization
	void Start () {

		transformAnimator = new TransformAnimator();
		soundToggles = GameObject.Find("Sound Toggles");

	flag = true;
		canAnimate = true;
	}
	

	void OnMouseDown() {

		// Clearing canAnimate before starting the coroutine means a second tap during the 0.5 s
		// move is ignored.
		if(canAnimate){
			canAnimate = false;
			if(flag){
				StartCoroutine(moveTogglesRight());
			} else {
				StartCoroutine(moveTogglesLeft());
			}
			flag = !flag;
		}
	}

	IEnumerator moveTogglesRight() {

		// The target is computed from the current position, with z forced to 0. For example,
		// toggles at x = -2 move to x = 1.
		Vector3 rightPosition = new Vector3(soundToggles.transform.position.x + 3, soundToggles.transform.position.y, 0);
		transformAnimator.animateGameObject(soundToggles, rightPosition, 0.5f);
		transformAnimator.animateGameObjectAlpha(GameObject.Find("Logo"), 0, 0.5f);
		yield return new WaitForSeconds(0.5f);
		soundToggles.transform.position = rightPosition;
		// Each object received one UnityTween from this coroutine, so removing the first one found
		// clears it before the next move adds a new one.
		Destroy(GameObject.Find("Logo").GetComponent<UnityTween>());
		Destroy(soundToggles.GetComponent<UnityTween>());
		canAnimate = true;
	}

	IEnumerator moveTogglesLeft() {

		Vector3 leftPosition = new Vector3(soundToggles.transform.position.x - 3, soundToggles.transform.position.y, 0);
		transformAnimator.animateGameObject(soundToggles, leftPosition, 0.5f);
		transformAnimator.animateGameObjectAlpha(GameObject.Find("Logo"), 1.0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		soundToggles.transform.position = leftPosition;
		Destroy(GameObject.Find("Logo").GetComponent<UnityTween>());
		Destroy(soundToggles.GetComponent<UnityTween>());
		canAnimate = true;
	}
}
