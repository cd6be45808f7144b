/*
 * Keeps a streak counter's digits in place as the number gains or loses digits. It starts shifted
 * left by the width of its extra places. Each change in digit count then moves it half a digit
 * width per digit gained or lost. In game it polls GameController's currentStreak every frame; on
 * the home screen only triggerShiftForNumber moves it.
 */
using UnityEngine;

public class CoinStreakDigitShifter : MonoBehaviour {

	public bool forHomeScreen;
	public float spriteScale;
	public float spriteOffset;
	public int numberOfPlaces;
	
	private float shiftAmount;
	private GameController gameController;
	private int currentRecordedStreak;

	// Use this for initialization
	void Start () {
		if (!forHomeScreen) {
			setupInitialOffset ();
			getGameControllerScript ();
		}
		// Half a digit width. For example, spriteOffset 0.4 and spriteScale 2 give 0.4, so going
		// from 9 to 10 moves the counter 0.4 to the right.
		shiftAmount = (spriteOffset * spriteScale) * 0.5f; //assume a constant scale
		
		currentRecordedStreak = 0; //check against
	}
	
	// Update is called once per frame
	void Update () {
		if (!forHomeScreen && shouldShift ()) {
			int oldNumberOfDigits = numberOfDigitsInNumber (currentRecordedStreak);
			int newNumberOfDigits = numberOfDigitsInNumber (gameController.currentStreak);
			float difference = (shiftAmount * Mathf.Abs(oldNumberOfDigits - newNumberOfDigits));
			updateOffsetByXAmount (oldNumberOfDigits > newNumberOfDigits ? -difference : difference);
			currentRecordedStreak = gameController.currentStreak;
		}
	}
	
	private bool shouldShift ()
	{
		return numberOfDigitsInNumber (currentRecordedStreak) != numberOfDigitsInNumber (gameController.currentStreak);
	}
	
	private void setupInitialOffset()
	{
		if (numberOfPlaces > 0) {
			// With 3 places it moves left by 2 × spriteOffset × spriteScale. The move is relative
			// to the current position, so each call shifts it again.
			float updateAmount = ((numberOfPlaces - 1) * spriteOffset) * spriteScale;
			updateOffsetByXAmount (-updateAmount);
		}
	}
	
	private void updateOffsetByXAmount(float amount)
	{
		Vector3 currentPosition = transform.localPosition;
		currentPosition.x += amount;
		transform.localPosition = currentPosition;
	}
	
	private int numberOfDigitsInNumber(int number)
	{
		// Zero counts as one digit. A negative number returns 1 because the loop below never runs
		// for it.
		if (number == 0) return 1;
		
		int count = 0;
		if (number < 0) {
			count = 1;
		} 
		while (number > 0) {
			number /= 10;
			count++;
		}
		
		return count;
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

	public void triggerShiftForNumber(int number)
	{
		// currentRecordedStreak is not updated here, so the shift is always measured from the
		// recorded value, which stays 0 on the home screen.
		setupInitialOffset ();

		int oldNumberOfDigits = numberOfDigitsInNumber (currentRecordedStreak);
		int newNumberOfDigits = numberOfDigitsInNumber (number);
		float difference = (shiftAmount * Mathf.Abs (oldNumberOfDigits - newNumberOfDigits));
		updateOffsetByXAmount (oldNumberOfDigits > newNumberOfDigits ? -difference : difference);
	}
}
