/*
 * Front end for five hazard patterns whose spawner components must sit on this same GameObject.
 * Each spawn method pushes the shared hazardMovementForceScale and any pattern settings into its
 * spawner, then calls spawn. The screen aspect ratio, taken once in Awake, sizes the oscillation
 * force. isClockwise is shared, so wave and oscillating spawns affect each other's direction.
 */
using UnityEngine;

public class HazardPuzzleManager : MonoBehaviour {

	public enum PuzzleType {Converge, InvertedConverge, Wall, Oscillating, Wave};
	private bool isClockwise;
	public float hazardMovementForceScale;
	private float aspectRatio;
	private Vector3 screenDimensions;

	void Awake ()
	{
		Vector3 pixelDimensions = new Vector3 (Screen.width, Screen.height);
		screenDimensions = Camera.main.ScreenToWorldPoint (pixelDimensions);
		aspectRatio = screenDimensions.x / screenDimensions.y;
	}

	public void spawnHazard(PuzzleType type)
	{
		switch (type) {
		case PuzzleType.Converge:
			spawnConvergeHazard();
			break;
		case PuzzleType.InvertedConverge:
			spawnInvertedConvergeHazard();
			break;
		case PuzzleType.Wall:
			spawnHazardWall();
			break;
		case PuzzleType.Oscillating:
			spawnOscillatingHazard();
			break;
		case PuzzleType.Wave:
			spawnWaveHazard();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Sets the scale on all five spawners at once; GetComponent returns null for any spawner
	/// missing here, and the call then throws. Each spawn method below pushes
	/// hazardMovementForceScale again, replacing what was set here.
	/// </summary>
	public void setHazardComponentForceMovementScales(float forceMovementScale)
	{
		GetComponent<HazardConvergeSpawner>().setHazardMovementForceScale (forceMovementScale);
		GetComponent<HazardInvertedConvergeSpawner> ().setHazardMovementForceScale (forceMovementScale);
		GetComponent<HazardWallSpawner> ().setHazardMovementForceScale (forceMovementScale);
		GetComponent<OscillatingHazardSpawner> ().setHazardMovementForceScale (forceMovementScale);
		GetComponent<WaveHazardSpawner> ().setHazardMovementForceScale (forceMovementScale);
	}

	public void spawnRandomHazard()
	{
		// The int overload excludes 5, giving 0 to 4, which covers the five PuzzleType values in
		// declaration order; the enum order and count must stay in step with this range.
		PuzzleType randomType = (PuzzleType)Random.Range (0, 5);
		spawnHazard (randomType);
	}

	private float oscillationForceForAspectRatio()
	{
		const float widescreenAspectRatio = 1.77f;
		const float sizeAdjustmentScaleFactor = 6f;
		const float baseOscillationScalingFactor = 7.5f;
		// Narrower screens get more force: at aspect 1.33 the difference of 0.44 times 6 adds
		// 2.64, giving 10.14; at 1.77 it stays 7.5, and a wider ratio drops below that.
		float aspectRatioDifference = widescreenAspectRatio - aspectRatio;
		float oscillationForce = baseOscillationScalingFactor + aspectRatioDifference * sizeAdjustmentScaleFactor;
		return oscillationForce;
	}

	public void spawnOscillatingHazard()
	{
		// One OscillatingHazardSpawner serves both this and the second-lap variant, so every
		// setting is written again before each spawn rather than left over from the last call.
		GetComponent<OscillatingHazardSpawner> ().spawnAtCenterY = false;
		GetComponent<OscillatingHazardSpawner>().setHazardMovementForceScale(hazardMovementForceScale);
		GetComponent<OscillatingHazardSpawner> ().oscillationForceScaleFactor = oscillationForceForAspectRatio ();
		GetComponent<OscillatingHazardSpawner> ().oscillationRadius = 2f;
		isClockwise = Random.Range(0, 2) == 1;
		GetComponent<OscillatingHazardSpawner> ().rotateClockwise = isClockwise;
		GetComponent<OscillatingHazardSpawner>().spawn();
	}

	public void spawnOscillatingHazardAtCenterForSecondLap()
	{
		GetComponent<OscillatingHazardSpawner> ().spawnAtCenterY = true;
		GetComponent<OscillatingHazardSpawner>().setHazardMovementForceScale(hazardMovementForceScale * 0.9f);
		GetComponent<OscillatingHazardSpawner> ().oscillationForceScaleFactor = Random.Range (5.5f, 7.5f);
		GetComponent<OscillatingHazardSpawner> ().oscillationRadius = 1.8f;
		isClockwise = Random.Range(0, 2) == 1;
		GetComponent<OscillatingHazardSpawner> ().rotateClockwise = isClockwise;
		GetComponent<OscillatingHazardSpawner>().spawn();
	}

	public void spawnWaveHazard()
	{
		// Flipping the shared flag alternates the wave's start between up and down on successive
		// wave spawns, unless an oscillating spawn has rerolled it in between.
		isClockwise = !isClockwise;
		GetComponent<WaveHazardSpawner>().setHazardMovementForceScale(hazardMovementForceScale);
		GetComponent<WaveHazardSpawner> ().startInUpDirection = isClockwise;
		GetComponent<WaveHazardSpawner>().spawn();
	}

	public void spawnConvergeHazard()
	{
		GetComponent<HazardConvergeSpawner>().setHazardMovementForceScale(hazardMovementForceScale);
		GetComponent<HazardConvergeSpawner>().spawn();
	}

	public void spawnInvertedConvergeHazard()
	{
		GetComponent<HazardInvertedConvergeSpawner>().setHazardMovementForceScale(hazardMovementForceScale);
		GetComponent<HazardInvertedConvergeSpawner>().spawn();
	}

	public void spawnHazardWall()
	{
		GetComponent<HazardWallSpawner> ().shouldRestrictTopAndBottomOpenings = false;
		GetComponent<HazardWallSpawner>().setHazardMovementForceScale(hazardMovementForceScale);
		GetComponent<HazardWallSpawner>().spawn();
	}

	public void spawnSecondLapHazardWall() {
		GetComponent<HazardWallSpawner> ().shouldRestrictTopAndBottomOpenings = true;
		GetComponent<HazardWallSpawner>().setHazardMovementForceScale(hazardMovementForceScale);
		GetComponent<HazardWallSpawner>().spawn();
	}

}
