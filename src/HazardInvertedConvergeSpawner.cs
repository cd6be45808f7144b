/*
 * Launches three hazards from one point just past the right screen edge at mid-height, pushed
 * up-left, straight left and down-left. One of the three, picked at random, is built from the coin
 * prefab. Screen size in world units is worked out once and cached. The force scale is zero until
 * setHazardMovementForceScale is called, so the hazards get no push before that.
 */
using UnityEngine;
using System.Collections.Generic;

public class HazardInvertedConvergeSpawner : MonoBehaviour {

	public GameObject hazardPrefabWithCoin;
	public GameObject hazardPrefabWithoutCoin;
	private float hazardForceScaleFactor;
	private bool hasScreenDimensions;
	private Vector3 screenDimensions;

	void Start ()
	{
		hasScreenDimensions = false;
		getScreenDimensions();
	}

	private void getScreenDimensions()
	{
		if (!hasScreenDimensions) {
			Vector3 pixelDimensions = new Vector3 (Screen.width, Screen.height, 0.0f);
			screenDimensions = Camera.main.ScreenToWorldPoint (pixelDimensions);
			hasScreenDimensions = true;
		}
	}

	public void spawn()
	{
		getScreenDimensions();
		var widthOffset = 0.5f;
		// spawn off screen the same distance from center Y
		Vector2 spawnPosition = new Vector2 (screenDimensions.x + widthOffset, 0f);
		Vector2 leftDirection = new Vector2 (-1f, 0f);

		// The spread widens with screen height: for a top-right corner at (8, 4.5) the top
		// direction (-8, 2.25) normalizes to about (-0.96, 0.27), and the bottom one mirrors it.
		Vector2 topDirection = new Vector2 (-screenDimensions.x, screenDimensions.y * 0.5f);
		Vector2 bottomDirection = new Vector2 (-screenDimensions.x, -screenDimensions.y * 0.5f);
		var prefabs = randomlyOrderedHazardPrefabs ();
		spawnPrefabWithDirection (prefabs[0], spawnPosition, topDirection, hazardForceScaleFactor);
		// The straight-left hazard gets 90% of the force, so with a scale of 100 it is pushed with
		// 90 while the slanted ones get 100.
		spawnPrefabWithDirection (prefabs[1], spawnPosition, leftDirection, hazardForceScaleFactor * 0.9f);
		spawnPrefabWithDirection (prefabs[2], spawnPosition, bottomDirection, hazardForceScaleFactor);
	}

	private void spawnPrefabWithDirection(GameObject prefab, Vector2 position, Vector2 direction, float forceScaleFactor) {
		var newObj = Instantiate (prefab, position, Quaternion.identity) as GameObject;
		// direction is a Vector2 copy, so normalizing here leaves the caller's vector alone;
		// without it the push would grow with screen size.
		direction.Normalize();
		// Each prefab needs a child named DangerBall with a Rigidbody2D, which is shrunk to 85%
		// and pushed once, right after creation.
		var ball = newObj.transform.Find ("DangerBall").gameObject;
		ball.transform.localScale *= 0.85f;
		ball.rigidbody2D.AddForce(direction * forceScaleFactor);
	}

	private List<GameObject> randomlyOrderedHazardPrefabs()
	{
		int hazardPrefabsArrayCapacity = 3;
		// Int Random.Range excludes its maximum, so the coin slot is 0, 1 or 2, matching the top,
		// left and bottom hazard in spawn; inserting at index i on a list of i items just appends.
		int hazardPositionWithCoin = Random.Range (0, hazardPrefabsArrayCapacity);
		List <GameObject> hazardPrefabs = new List <GameObject> (hazardPrefabsArrayCapacity);
		for (int hazardPrefabsIndex = 0; hazardPrefabsIndex < hazardPrefabsArrayCapacity; hazardPrefabsIndex++) {
			if (hazardPrefabsIndex != hazardPositionWithCoin) {
				hazardPrefabs.Insert (hazardPrefabsIndex, hazardPrefabWithoutCoin);
			} else {
				hazardPrefabs.Insert (hazardPrefabsIndex, hazardPrefabWithCoin);
			}
		}
		return hazardPrefabs;
	}

	public void setHazardMovementForceScale(float forceScale)
	{
		hazardForceScaleFactor = forceScale;
	}

}
