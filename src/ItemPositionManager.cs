/*
 * Keeps one instance alive across scene loads and maps item types to world positions anchored to
 * the screen corners, computed from the main camera on each call.
 */
using UnityEngine;

public class ItemPositionManager : MonoBehaviour {

	private static ItemPositionManager instance = null;

	void Awake()
	{
		setupInstance ();
	}

	void setupInstance()
	{
		// A later copy, such as one from reloading a scene that contains this object, destroys its
		// own GameObject and returns before taking over the static reference.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	//MARK: On and Off screen positionining

	public static Vector3 offScreenPositionForItemType(ItemType itemType)
	{
		switch (itemType) {
			case ItemType.HighScore:
				break;
			case ItemType.HighCoinStreak:
				break;
			case ItemType.PreviousScore:
				break;
			case ItemType.Logo:
				break;
			case ItemType.RestartButton:
				break;
			case ItemType.TreasureChest:
				break;
			case ItemType.SoundToggles:
				break;
			case ItemType.HealthBar:
				break;
			case ItemType.PlayPauseButton:
				break;
			default:
				break;
		}
		return Vector3.zero;
	}

	public static Vector3 onScreenPositionForItemType(ItemType itemType)
	{
		// Offsets are measured from the world point of the top-right pixel and its negation, which
		// assumes a camera centered on the origin: with a corner at (8.9, 5), HighScore lands at
		// (-7, 4.25).
		Vector3 pixelDimensions = new Vector3 (Screen.width, Screen.height);
		var screenDimensions = Camera.main.ScreenToWorldPoint (pixelDimensions);
		float xOffset = 0f;
		float yOffset = 0f;
		switch (itemType) {
			case ItemType.HighScore:
				xOffset = -screenDimensions.x + 1.9f;
				yOffset = screenDimensions.y - 0.75f;
				break;
			case ItemType.HighCoinStreak:
			yOffset = screenDimensions.y - 0.75f;
			break;
			case ItemType.PreviousScore:
				xOffset = screenDimensions.x - 1.9f;
				yOffset = screenDimensions.y - 0.75f;
				break;
			case ItemType.Logo:
				break;
			case ItemType.RestartButton:
				xOffset = screenDimensions.x - 1.9f;
				break;
			case ItemType.TreasureChest:
				xOffset = -screenDimensions.x + 1.6f;
				yOffset = -screenDimensions.y + 1.8f;
				break;
			case ItemType.SoundToggles:
				xOffset = screenDimensions.x - 2.75f;
				yOffset = -screenDimensions.y + 1f;
				break;
			case ItemType.HealthBar:
				yOffset = screenDimensions.y - 0.05f;
				break;
			// PlayPauseButton and any unlisted type fall through to the top-left inset of 0.75;
			// Logo keeps the origin.
			case ItemType.PlayPauseButton:
			default:
				xOffset = -screenDimensions.x + 0.75f;
				yOffset = screenDimensions.y - 0.75f;
				break;
		}
		var onScreenPosition = new Vector3 (xOffset, yOffset);
		return onScreenPosition;
	}

}
