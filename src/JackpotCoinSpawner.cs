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
		getScreenHeight();
	}

	private void getScreenHeight()
	{
		var worldSpaceScreenWidth = Screen.width;
		var worldSpaceScreenHeight = Screen.height;
		var worldSpaceScreenPoint = new Vector3 (worldSpaceScreenWidth, worldSpaceScreenHeight, 0.0f);
		screenDimensions = Camera.main.ScreenToWorldPoint (worldSpaceScreenPoint);
	}
	
	private IEnumerator SpawnPowerUps()
	{
		// The flag is checked only after each wait. A loop still waiting when spawning restarts
		// keeps running beside the new loop.
		while (shouldSpawn) {
			float xPosition = screenDimensions.x + 1f;
			// y is uniform between the bottom and top edges; x is 1 unit past the right edge.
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
		StartCoroutine (SpawnPowerUps ());
	}

	public void stopSpawning()
	{
		shouldSpawn = false;
	}

	public void spawnCoinsForDuration(float duration)
	{
		startSpawning ();
		// Even with a duration of 0, one coin spawns, because the loop spawns before its first
		// wait.
		StartCoroutine (stopSpawningCoinsAfterDuration(duration));
	}

	private IEnumerator stopSpawningCoinsAfterDuration(float duration)
	{
		yield return new WaitForSeconds (duration);
		stopSpawning ();
	}
}
