/*
 * Sizes and places the top, bottom and lower kill colliders around the screen edges in world units
 * and can flip their roles when physics is inverted. Start saves the original layers of the top
 * and bottom colliders and lays out all three from the main camera.
 * setTopAndBottomColliderPositionsInverted swaps those layers and moves the kill collider to the
 * other side of the screen.
 */
using UnityEngine;

public class ScreenBounds : MonoBehaviour {
	
	private Camera mainCamera;
	public BoxCollider2D topCollider;
	public BoxCollider2D bottomCollider;
	public BoxCollider2D bottomDragonKillCollider;

	/// <summary>
	/// Saved in Start, so inversion can swap the layers and restore them later.
	/// </summary>
	private int originalTopColliderLayer;
	private int originalBottomColliderLayer;
	private bool topAndBottomColliderPositionsInverted;
	
	// Use this for initialization
	void Start () {
		originalTopColliderLayer = topCollider.gameObject.layer;
		originalBottomColliderLayer = bottomCollider.gameObject.layer;

		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
		// Without a camera nothing is laid out in Start.
		if (mainCamera) {
			updateObjectPositions();
		}
	}


	public void updateObjectPositions() {
		// The top-right pixel corner; its world point gives the screen's half width and half
		// height when the camera is centred on the origin.
		Vector3 pixelDimensions = new Vector3(Screen.width, Screen.height, 0);

		setupTopCollider(pixelDimensions);
		setupBottomCollider(pixelDimensions);
		setupBottomDragonKillCollider (pixelDimensions);
	}

	public void setTopAndBottomColliderPositionsInverted(bool inverted) {

		topAndBottomColliderPositionsInverted = inverted;
		updateTopAndBottomColliderLayers (inverted);
		updateObjectPositions ();
	}

	private void setupTopCollider(Vector3 pixelDimensions) {
		float screenWidthInWorldUnits = mainCamera.ScreenToWorldPoint(pixelDimensions).x;
		float screenHeightInWorldUnits = mainCamera.ScreenToWorldPoint(pixelDimensions).y;
		// Half of the collider's height as it was before this call sets it to 1.
		float colliderHeight = topCollider.size.y * 0.5f;
		
		// Twice the corner x spans the full screen width.
		topCollider.size = new Vector2(screenWidthInWorldUnits * 2,1);
		topCollider.center = new Vector2(0,screenHeightInWorldUnits + colliderHeight);
	}

	private void setupBottomCollider(Vector3 pixelDimensions) {
		float screenWidthInWorldUnits = mainCamera.ScreenToWorldPoint(pixelDimensions).x;
		float screenHeightInWorldUnits = mainCamera.ScreenToWorldPoint(pixelDimensions).y;
		float colliderHeight = bottomCollider.size.y * 0.5f;
		
		bottomCollider.size = new Vector2(screenWidthInWorldUnits * 2,1);
		bottomCollider.center = new Vector2(0,-(screenHeightInWorldUnits + colliderHeight));
	}

	private void setupBottomDragonKillCollider(Vector3 pixelDimensions) {
		float screenWidthInWorldUnits = mainCamera.ScreenToWorldPoint(pixelDimensions).x;
		float screenHeightInWorldUnits = mainCamera.ScreenToWorldPoint(pixelDimensions).y;
		float colliderHeight = bottomDragonKillCollider.size.y * 0.5f;
		float dragonBoundsSizeOffset = getDragonBounds ().size.y * 1.75f;

		// Negating all three terms mirrors the centre: with half height 5, collider half height
		// 0.5 and offset 1.75, y is -7.25 normally and 7.25 inverted.
		screenHeightInWorldUnits *= topAndBottomColliderPositionsInverted ? -1 : 1;
		colliderHeight *= topAndBottomColliderPositionsInverted ? -1 : 1;
		dragonBoundsSizeOffset *= topAndBottomColliderPositionsInverted ? -1 : 1;

		bottomDragonKillCollider.size = new Vector2(screenWidthInWorldUnits * 2,1);
		bottomDragonKillCollider.center = new Vector2(0,-(screenHeightInWorldUnits + colliderHeight) - dragonBoundsSizeOffset);
	}

	private Bounds getDragonBounds() {
		// Zero-sized bounds when no Player exists, giving no extra offset.
		Bounds bounds = new Bounds ();
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		
		if (player) {
			bounds = player.collider2D.bounds;
		}
		
		return bounds;
	}

	/// <summary>
	/// Only the layers of the top and bottom colliders change with inversion, not their positions.
	/// </summary>
	private void updateTopAndBottomColliderLayers(bool inverted) {
		if (inverted) {
			topCollider.gameObject.layer = originalBottomColliderLayer;
			bottomCollider.gameObject.layer = originalTopColliderLayer;
		} else {
			topCollider.gameObject.layer = originalTopColliderLayer;
			bottomCollider.gameObject.layer = originalBottomColliderLayer;
		}
	}
}
