/*
 * Slides the play/pause button, coin holder and health bar onto the screen. Start converts the
 * screen size to world coordinates once. Each animate method places its object a fixed distance
 * outside its resting spot, then tweens it there with an overshoot ease. animateInWithDuration
 * relies on Start having run first.
 */
using UnityEngine;

public class DummyHUD : MonoBehaviour {
	
	public GameObject playPauseButton;
	public GameObject coinHolderObject;
	public GameObject healthBarObject;
	
	Vector3 screenDimensions;
	
	// Use this for initialization
	void Start () {
		
		
		
		Vector3 beginningScreenDimensions = new Vector3(Screen.width, Screen.height, 0.0f);
		// Mapping the pixel corner (width, height) gives the world top-right corner; the methods
		// below use its negated x as the left edge.
		screenDimensions = Camera.main.ScreenToWorldPoint(beginningScreenDimensions);
		
	}
	
	public void animateInWithDuration(float duration)
	{
		animatePlayPauseButtonIn(duration);
		animateHealthBarIn(duration);
		animateCoinHolderIn(duration);
	}
	
	private void animatePlayPauseButtonIn(float duration)
	{
		// The rest spot is 0.75 in from the left and top edges, and the button starts one unit
		// further left.
		float startXPos = (-screenDimensions.x) + 0.75f;
		float startYPos = screenDimensions.y - 0.75f;
		
		Vector3 closeOffscreenPosition = new Vector3(startXPos-1.0f, startYPos, 0.0f);
		playPauseButton.transform.position = closeOffscreenPosition;
		
		Vector3 destination = new Vector3(startXPos, startYPos, 0.0f);
		Juicebox.juice.TweenPosition(playPauseButton, destination, duration, JuiceboxTween.overshootOut);
	}
	
	private void animateCoinHolderIn(float duration)
	{
		float startXPos = screenDimensions.x - 1.9f;
		float startYPos = screenDimensions.y - 0.75f;
		
		// The coin holder rests 1.9 in from the right edge and starts 3 units further right.
		Vector3 closeOffscreenPosition = new Vector3(startXPos +3.0f, startYPos, 0.0f);
		coinHolderObject.transform.position = closeOffscreenPosition;
		
		Vector3 destination = new Vector3(startXPos, startYPos, 0.0f);
		Juicebox.juice.TweenPosition(coinHolderObject, destination, duration, JuiceboxTween.overshootOut);
	}
	
	private void animateHealthBarIn(float duration)
	{
		float startYPos = screenDimensions.y - 0.05f;
		
		// The bar is centred at x 0, starts 1.5 above the top edge and rests 0.05 below it.
		Vector3 closeOffscreenPosition = new Vector3(0.0f, screenDimensions.y + 1.5f, 0.0f);
		healthBarObject.transform.position = closeOffscreenPosition;
		
		Vector3 destination = new Vector3(0.0f, startYPos, 0.0f);
		Juicebox.juice.TweenPosition(healthBarObject, destination, duration, JuiceboxTween.overshootOut);
	}
}
