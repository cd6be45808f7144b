/*
 * Runs scripted boss hazard sequences as coroutines. spawnBossPuzzleForIndex picks one of nine
 * sequences, and each one asks HazardPuzzleManager for hazards at fixed intervals. When a sequence
 * ends it calls continueSpawningRandomHazards on the HazardSpawnManager passed to setSpawnManager,
 * so that must be set before any sequence finishes. A sequence is cut short when the player object
 * is gone or stopSpawning has been called; it waits one more interval first and still hands back
 * to random spawning.
 */
using UnityEngine;
using System.Collections;

public class BossPuzzleSpawnManager : MonoBehaviour {

	private HazardSpawnManager spawnManager;
	private HazardPuzzleManager puzzleManager;
	private GameObject player;
	/// <summary>
	/// Seconds between spawns in the slower sequences. Later sequences multiply it, for example 1.6
	/// × 0.7 = 1.12 s.
	/// </summary>
	private float puzzleSpawnInterval = 1.6f;

	/// <summary>
	/// Only stopSpawning sets this, and nothing here clears it, so once set, every running or later
	/// sequence ends at its next check.
	/// </summary>
	private	bool shouldStopSpawning = false;

	// Use this for initialization
	void Start () {
		// Cached once in Start. The sequences test it for null to detect that the player object
		// has been destroyed.
		player = GameObject.FindWithTag ("Player");
		getPuzzleManager ();
	}

	public void setSpawnManager(HazardSpawnManager mgr)
	{
		spawnManager = mgr;
	}

	private void getPuzzleManager()
	{
		puzzleManager = GameObject.FindGameObjectWithTag ("HazardPuzzleManager").GetComponent<HazardPuzzleManager>();
		if (puzzleManager == null) {
			Debug.Log("could not find the hazard puzzle manager in the hazard spawn manager script");
		}
	}

	//Oscillating x 5
	private IEnumerator spawnFirstPuzzle(bool continueSpawningRandom)
	{
		// Five oscillating hazards, 1.6 s apart, so random spawning resumes after about 8 s.
		for (int x = 0; x < 5; x++) {

			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval);
				break;
			}

			puzzleManager.spawnOscillatingHazard();
			yield return new WaitForSeconds(puzzleSpawnInterval);
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards ();
		}
	}

	//WaveHazard, OscillatingHazard x 5
	private IEnumerator spawnSecondPuzzle(bool continueSpawningRandom)
	{
		// Starts false, so the order is wave, oscillating, wave, oscillating, wave.
		bool orbiting = false;
		for (int x = 0; x < 5; x++) {
			
			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval);
				break;
			}

			if(orbiting)
			{
				puzzleManager.spawnOscillatingHazard ();
			}
			else
			{
				puzzleManager.spawnWaveHazard ();
			}

			orbiting = !orbiting;
			yield return new WaitForSeconds(puzzleSpawnInterval);
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards ();
		}
	}

	//Wall x 5
	private IEnumerator spawnThirdPuzzle(bool continueSpawningRandom)
	{
		for (int x = 0; x < 5; x++) {

			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval);
				break;
			}

			puzzleManager.spawnHazardWall ();
			yield return new WaitForSeconds(puzzleSpawnInterval);
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards ();
		}
	}

	//InvertedConvergeHazard, ConvergeHazard x 5
	private IEnumerator spawnFourthPuzzle(bool continueSpawningRandom)
	{
		// Starts false, so the order is inverted converge, converge, inverted converge, converge,
		// inverted converge.
		bool converging = false;
		for (int x = 0; x < 5; x++) {
			
			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval);
				break;
			}

			if(converging)
			{
				puzzleManager.spawnConvergeHazard ();
			}
			else
			{
				puzzleManager.spawnInvertedConvergeHazard();
			}
			converging = !converging;

			yield return new WaitForSeconds(puzzleSpawnInterval);
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards();
		}
	}
	
	private IEnumerator spawnFifthPuzzle(bool continueSpawningRandom)
	{
		HazardPuzzleManager.PuzzleType[] types = new HazardPuzzleManager.PuzzleType[]{
											HazardPuzzleManager.PuzzleType.Oscillating,
										    HazardPuzzleManager.PuzzleType.Oscillating,
											HazardPuzzleManager.PuzzleType.Oscillating,

										    HazardPuzzleManager.PuzzleType.Wave,
										    HazardPuzzleManager.PuzzleType.Oscillating,
										    HazardPuzzleManager.PuzzleType.Wave,
										    HazardPuzzleManager.PuzzleType.Oscillating,

										    HazardPuzzleManager.PuzzleType.Wall,
										    HazardPuzzleManager.PuzzleType.Wall,
										    HazardPuzzleManager.PuzzleType.Wall,
											
											HazardPuzzleManager.PuzzleType.InvertedConverge,
											HazardPuzzleManager.PuzzleType.Converge,
											HazardPuzzleManager.PuzzleType.InvertedConverge
		};

		// Checked once before the loop, so an already stopped state still waits one interval
		// before handing back.
		if(player == null || shouldStopSpawning)
		{
			yield return new WaitForSeconds (puzzleSpawnInterval);
		}
		else
		{
			for (int x = 0; x < types.Length; x++) {
				if(player == null || shouldStopSpawning)
				{
					yield return new WaitForSeconds (puzzleSpawnInterval);
					break;
				}

				puzzleManager.spawnHazard(types[x]);
				// Thirteen entries at 1.6 × 0.9 = 1.44 s each take about 18.7 s.
				yield return new WaitForSeconds(puzzleSpawnInterval * 0.9f);
			}
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards();
		}
	}

	//Oscillating x 10
	private IEnumerator spawnSixthPuzzle(bool continueSpawningRandom)
	{
		// Ten oscillating hazards at 1.12 s each, which is both faster and longer than the first
		// sequence.
		for (int x = 0; x < 10; x++) {
			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval*0.7f);
				break;
			}

			puzzleManager.spawnOscillatingHazard();
			yield return new WaitForSeconds(puzzleSpawnInterval * 0.7f);
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards ();
		}
	}

	//Wave x 10
	private IEnumerator spawnSeventhPuzzle(bool continueSpawningRandom)
	{
		// Ten wave hazards at 1.6 × 0.75 = 1.2 s each.
		for (int x = 0; x < 10; x++) {

			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval*0.75f);
				break;
			}

			puzzleManager.spawnWaveHazard ();
			yield return new WaitForSeconds(puzzleSpawnInterval* 0.75f);
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards ();
		}
	}

	//second lap wall x numberOfWalls
	private IEnumerator spawnEighthPuzzle(bool continueSpawningRandom, int numberOfWalls)
	{
		// numberOfWalls sets the length. Index 7 passes 20, giving 20 walls at 0.8 s intervals,
		// about 16 s in all.
		for (int x = 0; x < numberOfWalls; x++) {
			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval*0.5f);
				break;
			}

			puzzleManager.spawnSecondLapHazardWall ();
			yield return new WaitForSeconds(puzzleSpawnInterval* 0.5f);
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards ();
		}
	}
	
	
	//Oscillating x 10, Wave x 10, second lap wall x 10
	private IEnumerator spawnNinthPuzzle(bool continueSpawningRandom)
	{
		// Carries a stop from one phase to the next, so later phases are skipped instead of each
		// waiting an extra interval.
		bool shouldStop = false;

		for (int x = 0; x < 10; x++) {

			if(player == null || shouldStopSpawning)
			{
				yield return new WaitForSeconds (puzzleSpawnInterval*0.7f);
				shouldStop = true;
				break;
			}
			
			puzzleManager.spawnOscillatingHazard();
			yield return new WaitForSeconds(puzzleSpawnInterval * 0.7f);
		}

		if(!shouldStop)
		{
			for (int x = 0; x < 10; x++) {
				
				if(player == null || shouldStopSpawning)
				{
					yield return new WaitForSeconds (puzzleSpawnInterval*0.75f);
					shouldStop = true;
					break;
				}
				
				puzzleManager.spawnWaveHazard ();
				yield return new WaitForSeconds(puzzleSpawnInterval* 0.75f);
			}
		}

		if(!shouldStop)
		{
			// The final phase spawns second-lap walls at 0.8 s. The whole sequence runs about 11.2
			// + 12 + 8 = 31.2 s.
			for (int x = 0; x < 10; x++) {

				if(player == null || shouldStopSpawning)
				{
					yield return new WaitForSeconds (puzzleSpawnInterval*0.5f);
					shouldStop = true;
					break;
				}
				
				puzzleManager.spawnSecondLapHazardWall ();
				yield return new WaitForSeconds(puzzleSpawnInterval* 0.5f);
			}
		}

		if(continueSpawningRandom)
		{
			spawnManager.continueSpawningRandomHazards ();
		}
	}

	/// <summary>
	/// Indices 0 to 8 map to the nine sequences, each called with continueSpawningRandom set to
	/// true; any other index only logs.
	/// </summary>
	public void spawnBossPuzzleForIndex(int bossIndex)
	{

		switch(bossIndex)
		{
			case 0:
			StartCoroutine(spawnFirstPuzzle (true));
			break;

			case 1:
			StartCoroutine(spawnSecondPuzzle (true));
			break;

			case 2:
			StartCoroutine(spawnThirdPuzzle (true));
			break;

			case 3:
			StartCoroutine(spawnFourthPuzzle (true));
			break;

			case 4:
			StartCoroutine(spawnFifthPuzzle (true));
			break;

			case 5:
			StartCoroutine(spawnSixthPuzzle (true));
			break;

			case 6:
			StartCoroutine(spawnSeventhPuzzle (true));
			break;

			case 7:
			StartCoroutine(spawnEighthPuzzle (true, 20));
			break;

			case 8:
			StartCoroutine(spawnNinthPuzzle (true));
			break;

			default:
			Debug.Log ("unknown index!");
			break;
		}

	}

	/// <summary>
	/// Must match the cases handled in spawnBossPuzzleForIndex, which are 0 through 8.
	/// </summary>
	public static int numberOfBosses
	{
		get{return 9;}
	}

	public void stopSpawning()
	{
		shouldStopSpawning = true;
	}
}
