/*
 * Drops the prefab just past the right edge at random heights on a repeating coroutine until a
 * flag is cleared, either by stopSpawning or by the timer that spawnCoinsForDuration starts.
 */
using UnityEngine;
using System.Collections;

public class JackpotCoinSpawner : MonoBehaviour {

	public GameObject spawnedPrefab;
	public float secondsBetweenCoinSpawn;

	private bool shouldSpawn;
	private Vector3 screenDimensions;

	// Use this for initialization
	void Start () {
		shouldSpawn = false;
		getScreenDimensions();
	}

	private void getScreenDimensions()
	{
		Vector3 pixelDimensions = new Vector3 (Screen.width, Screen.height, 0.0f);
		screenDimensions = Camera.main.ScreenToWorldPoint (pixelDimensions);
	}
	
	private IEnumerator SpawnCoins()
	{
		// The flag is checked only after each wait; startSpawning ends a loop still waiting.
		while (shouldSpawn) {
			// A coin appears at once, before the first wait; y comes from a float range that
			// includes both screen edges, in world units taken once in Start.
			float xPosition = screenDimensions.x + 1f;
			float yPosition = Random.Range (-screenDimensions.y, screenDimensions.y);
			Vector2 spawnPosition = new Vector2 (xPosition, yPosition);
			Quaternion spawnRotation = Quaternion.identity;
			Instantiate (spawnedPrefab, spawnPosition, spawnRotation);
			yield return new WaitForSeconds(secondsBetweenCoinSpawn);
		}
	}

	public void startSpawning()
	{
		shouldSpawn = true;
		// Ends an earlier loop and an earlier duration's stop timer.
		StopAllCoroutines ();
		StartCoroutine (SpawnCoins ());
	}

	public void stopSpawning()
	{
		// Only clears the flag; a waiting loop ends after its current delay without spawning
		// again.
		shouldSpawn = false;
	}

	public void spawnCoinsForDuration(float duration)
	{
		startSpawning ();
		StartCoroutine (stopSpawningCoinsAfterDuration(duration));
	}

	private IEnumerator stopSpawningCoinsAfterDuration(float duration)
	{
		yield return new WaitForSeconds (duration);
		stopSpawning ();
	}
}
