/*
 * Scales a button up with an overshoot tween while it is pressed, and back to its starting scale
 * on release.
 */
using UnityEngine;

public class ButtonAnimator : MonoBehaviour
{
	public float scaleIncrease;

	private Vector3 originalScale;
	private Vector3 focusScale;
	private float scaleDuration;

	private bool hasFocus;

	void Start ()
	{
		originalScale = transform.localScale;
		// scaleIncrease is a fraction: 0.2 gives 1.2 times the starting scale.
		focusScale = originalScale * (1.0f + scaleIncrease);
		scaleDuration = 0.25f;
	}
	
	void OnMouseDown()
	{
		hasFocus = true;
		scaleUp ();
	}

	void OnMouseUp()
	{
		hasFocus = false;
		scaleDown ();
	}

	void OnMouseUpAsButton()
	{
		hasFocus = false;
		scaleDown ();
	}

	void OnMouseExit()
	{
		// Only a press sets hasFocus, so dragging off a held button shrinks it and dragging back
		// on grows it again.
		if(hasFocus) {
			scaleDown ();
		}
	}

	void OnMouseEnter()
	{
		if (hasFocus) {
			scaleUp ();
		}
	}

	private void scaleUp()
	{
		Juicebox.juice.TweenScale (gameObject, focusScale, scaleDuration, JuiceboxTween.overshootOut);
	}

	private void scaleDown()
	{
		Juicebox.juice.TweenScale (gameObject, originalScale, scaleDuration, JuiceboxTween.overshootOut);
	}
	
}
