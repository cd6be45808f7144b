/*
 * Spawns a vertical wall of five slots at fixed heights just beyond the right edge and sets each
 * to be pushed left. spawn picks the opening slot through setupWallOpeningIndex, which honours
 * shouldRestrictTopAndBottomOpenings. spawnWithOpeningIndex takes the opening slot from the caller
 * instead. The opening index is kept in a field, and the spawn loop reads it to tell the opening
 * apart from the blocks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a column of five slots just past the right edge, all pushed left with the same force. One
/// random slot, or the one asked for, holds the opening prefab instead of a block.
/// </summary>
public class HazardWallSpawner : MonoBehaviour {

	public GameObject hazardWallBlock;
	public GameObject wallOpeningPrefab;
	private float hazardForceScaleFactor;
	private bool hasScreenDimensions;
	private Vector3 screenDimensions;
	private int wallOpeningIndex;
	private List<GameObject> hazardWallBlocks;
	/// <summary>
	/// Set by the caller before spawning; Start resets it to false, replacing any inspector value.
	/// </summary>
	public bool shouldRestrictTopAndBottomOpenings;

	void Start ()
	{
		shouldRestrictTopAndBottomOpenings = false;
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

	/// <summary>
	/// openingIndex must be 0 to 4, since it indexes the five-slot prefab list and out-of-range
	/// values throw from the List indexer.
	/// </summary>
	public void spawnWithOpeningIndex(int openingIndex)
	{
		getScreenDimensions();
		int arrayCapacity = 4;
		hazardWallBlocks = new List<GameObject>(arrayCapacity);
		var widthOffset = 0.5f;
		var bottomAndTopOffset = 1f;
		var centerOpeningOffset = 2f;
		// Heights are symmetric about y = 0: with a top-right corner at (8.9, 5), the slots sit at
		// x 9.4 and y 4, 2, 0, -2, -4, and the middle pair stays at ±2 whatever the screen height.
		Vector2 top = new Vector2 (screenDimensions.x + widthOffset, screenDimensions.y - bottomAndTopOffset);
		Vector2 topMiddle = new Vector2 (screenDimensions.x + widthOffset, centerOpeningOffset);
		Vector2 center = new Vector2 (screenDimensions.x + widthOffset, 0);
		Vector2 bottomMiddle = new Vector2 (screenDimensions.x + widthOffset, -centerOpeningOffset);
		Vector2 bottom = new Vector2 (screenDimensions.x + widthOffset, -screenDimensions.y + bottomAndTopOffset);
		List<Vector2> hazardSpawnPositions = new List<Vector2>();
		hazardSpawnPositions.Add(top);
		hazardSpawnPositions.Add (topMiddle);
		hazardSpawnPositions.Add (center);
		hazardSpawnPositions.Add (bottomMiddle);
		hazardSpawnPositions.Add (bottom);

		List<GameObject> prefabs = randomlyOrderedHazardPrefabs ();
		// The requested slot holds the opening in place of the randomly chosen one.
		prefabs[wallOpeningIndex] = hazardWallBlock;
		// The field must hold the requested slot before the loop, because the loop compares
		// against it to choose how each slot gets its force component.
		wallOpeningIndex = openingIndex;
		prefabs[wallOpeningIndex] = wallOpeningPrefab;
		Vector2 direction = new Vector2 (-1, 0);
		for (int wallPrefabsIndex = 0; wallPrefabsIndex < prefabs.Count; wallPrefabsIndex++) {
			var newObj = Instantiate (prefabs[wallPrefabsIndex], hazardSpawnPositions[wallPrefabsIndex], Quaternion.identity) as GameObject;
			if (wallPrefabsIndex != wallOpeningIndex) {
				// Block slots: the prefab's DangerBall child is shrunk to 80%, and the
				// ApplyForceOnStart component is added to that child rather than to the root.
				var ball = newObj.transform.Find ("DangerBall").gameObject;
				ball.transform.localScale = ball.transform.localScale * 0.8f;
				ball.AddComponent <ApplyForceOnStart> ();
				ball.GetComponent<ApplyForceOnStart>().direction = direction;
				ball.GetComponent<ApplyForceOnStart>().forceScaleFactor = hazardForceScaleFactor;
			} else {
				// The opening has no DangerBall lookup; its ApplyForceOnStart goes on the root and
				// gets the same direction and force scale as the blocks.
				newObj.AddComponent <ApplyForceOnStart> ();
				newObj.GetComponent<ApplyForceOnStart>().direction = direction;
				newObj.GetComponent<ApplyForceOnStart>().forceScaleFactor = hazardForceScaleFactor;
			}

		}
	}

	/// <summary>
	/// Same layout and loop as spawnWithOpeningIndex, with the opening slot left where
	/// randomlyOrderedHazardPrefabs put it.
	/// </summary>
	public void spawn()
	{
		getScreenDimensions();
		int arrayCapacity = 4;
		hazardWallBlocks = new List<GameObject>(arrayCapacity);
		var widthOffset = 0.5f;
		var bottomAndTopOffset = 1f;
		var centerOpeningOffset = 2f;
		Vector2 top = new Vector2 (screenDimensions.x + widthOffset, screenDimensions.y - bottomAndTopOffset);
		Vector2 topMiddle = new Vector2 (screenDimensions.x + widthOffset, centerOpeningOffset);
		Vector2 center = new Vector2 (screenDimensions.x + widthOffset, 0);
		Vector2 bottomMiddle = new Vector2 (screenDimensions.x + widthOffset, -centerOpeningOffset);
		Vector2 bottom = new Vector2 (screenDimensions.x + widthOffset, -screenDimensions.y + bottomAndTopOffset);
		List<Vector2> hazardSpawnPositions = new List<Vector2>();
		hazardSpawnPositions.Add(top);
		hazardSpawnPositions.Add (topMiddle);
		hazardSpawnPositions.Add (center);
		hazardSpawnPositions.Add (bottomMiddle);
		hazardSpawnPositions.Add (bottom);

		List<GameObject> prefabs = randomlyOrderedHazardPrefabs ();
		Vector2 direction = new Vector2 (-1, 0);
		for (int wallPrefabsIndex = 0; wallPrefabsIndex < prefabs.Count; wallPrefabsIndex++) {
			var newObj = Instantiate (prefabs[wallPrefabsIndex], hazardSpawnPositions[wallPrefabsIndex], Quaternion.identity) as GameObject;
			if (wallPrefabsIndex != wallOpeningIndex) {
				var ball = newObj.transform.Find ("DangerBall").gameObject;
				ball.transform.localScale = ball.transform.localScale * 0.8f;
				ball.AddComponent <ApplyForceOnStart> ();
				ball.GetComponent<ApplyForceOnStart>().direction = direction;
				ball.GetComponent<ApplyForceOnStart>().forceScaleFactor = hazardForceScaleFactor;
			} else {
				newObj.AddComponent <ApplyForceOnStart> ();
				newObj.GetComponent<ApplyForceOnStart>().direction = direction;
				newObj.GetComponent<ApplyForceOnStart>().forceScaleFactor = hazardForceScaleFactor;
			}

		}
	}

	private List<GameObject> randomlyOrderedHazardPrefabs()
	{
		int hazardPrefabsArrayCapacity = 5;
		// Must run before the loop, which reads wallOpeningIndex to place the opening prefab;
		// inserting at index i on a list holding i items appends, so slot order follows the
		// position list.
		setupWallOpeningIndex(hazardPrefabsArrayCapacity);
		List <GameObject> hazardPrefabs = new List <GameObject> (hazardPrefabsArrayCapacity);
		for (int hazardPrefabsIndex = 0; hazardPrefabsIndex < hazardPrefabsArrayCapacity; hazardPrefabsIndex++) {
			if (hazardPrefabsIndex != wallOpeningIndex) {
				hazardPrefabs.Insert (hazardPrefabsIndex, hazardWallBlock);
			} else {
				hazardPrefabs.Insert (hazardPrefabsIndex, wallOpeningPrefab);
			}
		}
		return hazardPrefabs;
	}

	private void setupWallOpeningIndex(int hazardPrefabsArrayCapacity)
	{
		if (shouldRestrictTopAndBottomOpenings) {
			// Int Random.Range excludes its upper bound: restricted gives 1 to 3, keeping the
			// opening off the top and bottom slots, while unrestricted gives 0 to 4.
			wallOpeningIndex = Random.Range(1, hazardPrefabsArrayCapacity - 1);
		} else {
			wallOpeningIndex = Random.Range(0, hazardPrefabsArrayCapacity);
		}
	}

	public void setHazardMovementForceScale(float forceScale)
	{
		hazardForceScaleFactor = forceScale;
	}
		
}
