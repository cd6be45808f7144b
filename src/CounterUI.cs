using UnityEngine;

/// <summary>
/// Shows a number with one sprite renderer per place, most significant first. The number is
/// right-aligned, so the ones always sit in the last place, and unused places are hidden.
/// </summary>
public class CounterUI : MonoBehaviour {

	/// <summary>
	/// The sprites for the digits 0 to 9, in that order.
	/// </summary>
	public Sprite[] digitSprites;
	public SpriteRenderer[] places;

	public void updateSpritesWithNumber(int number) {
		string digits = number.ToString();
		// For example, 42 on three places leaves the first hidden and shows 4 and 2.
		int firstUsedPlace = places.Length - digits.Length;
		for (int i = 0; i < places.Length; i++) {
			if (i < firstUsedPlace) {
				places[i].enabled = false;
			} else {
				places[i].sprite = digitSprites[digits[i - firstUsedPlace] - '0'];
				places[i].enabled = true;
			}
		}
	}

	public void reset() {
		foreach (SpriteRenderer place in places) {
			place.enabled = false;
		}
	}

	public void setDigitAlpha(float alpha) {
		foreach (SpriteRenderer place in places) {
			Color color = place.color;
			color.a = alpha;
			place.color = color;
		}
	}
}
