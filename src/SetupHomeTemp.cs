/*
 * Places the Player near the left edge of the screen on start, using the main camera to turn the
 * pixel size into world units and the Player's collider bounds for spacing.
 */
using UnityEngine;

public class SetupHomeTemp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 pixelDimensions = new Vector3(Screen.width, Screen.height, 0);

		setupPlayerPosition(pixelDimensions);
	}
	
	private void setupPlayerPosition(Vector3 pixelDimensions) {
		if (Camera.main) {
			float screenWidthInWorldUnits = Camera.main.ScreenToWorldPoint(pixelDimensions).x * 2;
			Bounds playerBounds = getPlayerBounds ();
			float playerOffset = 0.7f;

			// Left edge plus half the player's width plus 0.7: a 10-unit screen and a 1-unit
			// player give -5 + 0.5 + 0.7 = -3.8.
			float playerXPos = (-screenWidthInWorldUnits * 0.5f) + (playerBounds.size.x * 0.5f) + playerOffset;
			
			float playerYPos = playerBounds.size.y * 2;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			
			if (player) {
				player.transform.position = new Vector3(playerXPos, playerYPos, 0);
			}
		}
	}

	private Bounds getPlayerBounds() {
		Bounds bounds = new Bounds ();
		GameObject player = GameObject.FindGameObjectWithTag ("Player");

		if (player) {
			bounds = player.collider2D.bounds;
		}

		return bounds;
	}
}
