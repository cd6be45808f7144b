/*
 * Sets the main camera's orthographic size to 5 when the screen is wider than it is tall and to 7
 * otherwise, and repeats this whenever the screen width changes.
 */
using UnityEngine;

public class OrientationChangeManager : MonoBehaviour {

	private float currenScreenWidth;

	void Start () {
		currenScreenWidth = Screen.width;
		updateCamera ();
	}

	void Update () {
		if (orientationChanged ()) {
			currenScreenWidth = Screen.width;
			updateCamera ();
		}
	}

	// MARK: - Helpers

	private void updateCamera() {
		float cameraSize = 5;
		if (!isLandscape ()) {
			cameraSize = 7;
		}
		Camera.main.orthographicSize = cameraSize;
	}

	private bool isLandscape() {
		return Screen.width > Screen.height;
	}

	/// <summary>
	/// Only the width is compared, so a change in height alone does not update the camera.
	/// </summary>
	private bool orientationChanged() {
		return !(currenScreenWidth == Screen.width);
	}
}
