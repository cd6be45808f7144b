/*
 * Forwards an alpha value to the CounterUI on the child named Counter Display, which is found once
 * in Start.
 */
using UnityEngine;

public class CoinStreakDigitAdjustAlpha : MonoBehaviour {
	
	private CounterUI counterUI;

	// Use this for initialization
	void Start () {
		counterUI = transform.FindChild ("Counter Display").GetComponent<CounterUI> ();
	}

	public void adjustAlpha(float alpha)
	{
		counterUI.setDigitAlpha (alpha);
	}
}
