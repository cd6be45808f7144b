using UnityEngine;
using System.Collections;

public class PowerupSpawner : MonoBehaviour {

	public GameObject spawnedPowerup;
	public float spawnXPosition;
	public float initialDelay;
	public float spawnWait;

	// Use this for initialization
	void Start () {
		// Pickups appear only once UnlockablesManager has saved that powerups are unlocked.
		if (PlayerPrefs.GetInt("PowerupsAreUnlocked", 0) == 1) {
			StartCoroutine(SpawnPowerUps());
		}
	}

	/// <summary>
	/// Loops for as long as the owning object lives, spawning at a random height between -1 and 1
	/// world units.
	/// </summary>
	IEnumerator SpawnPowerUps() {
		yield return new WaitForSeconds(initialDelay);

		while(true) {
			Vector2 spawnPosition = new Vector2(spawnXPosition, Random.Range (-1.0f, 1.0f));
			Quaternion spawnRotation = Quaternion.identity;
			Instantiate(spawnedPowerup, spawnPosition, spawnRotation);
			yield return new WaitForSeconds(spawnWait);
		}
	}
}
