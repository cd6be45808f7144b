using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a run's hazards: after startWait, a random hazard every spawnWait seconds, and after
/// hazardsBeforeBoss of them the next boss sequence, which hands back through
/// continueSpawningRandomHazards. Bosses go in turn from 0 and start again after the last.
/// </summary>
public class HazardSpawnManager : MonoBehaviour {

	public float startWait;
	public float spawnWait;
	public int hazardsBeforeBoss;

	private HazardPuzzleManager puzzleManager;
	private BossPuzzleSpawnManager bossPuzzleSpawnManager;
	private int nextBossIndex;
	private bool shouldStopSpawning;

	void Start () {
		puzzleManager = GameObject.FindGameObjectWithTag("HazardPuzzleManager").GetComponent<HazardPuzzleManager>();
		bossPuzzleSpawnManager = GetComponent<BossPuzzleSpawnManager>();
		bossPuzzleSpawnManager.setSpawnManager(this);
		StartCoroutine(spawnRandomHazards(startWait));
	}

	private IEnumerator spawnRandomHazards(float wait) {
		yield return new WaitForSeconds(wait);

		for (int x = 0; x < hazardsBeforeBoss; x++) {
			if (shouldStopSpawning) {
				yield break;
			}
			puzzleManager.spawnRandomHazard();
			yield return new WaitForSeconds(spawnWait);
		}

		if (!shouldStopSpawning) {
			bossPuzzleSpawnManager.spawnBossPuzzleForIndex(nextBossIndex);
			nextBossIndex = (nextBossIndex + 1) % BossPuzzleSpawnManager.numberOfBosses;
		}
	}

	public void continueSpawningRandomHazards() {
		if (!shouldStopSpawning) {
			StartCoroutine(spawnRandomHazards(spawnWait));
		}
	}

	public void stopSpawning() {
		shouldStopSpawning = true;
		bossPuzzleSpawnManager.stopSpawning();
	}
}
