/*
 * Spawns a hazard just past the right screen edge and pushes it leftward. The world position of
 * the screen's top-right corner is computed once and cached, and spawn checks the cache too, so it
 * works if called before Start. The push force comes from setHazardMovementForceScale and stays 0
 * until that is called. Each new hazard's SliderJointOscillation receives startInUpDirection.
 */
using UnityEngine;

public class WaveHazardSpawner : MonoBehaviour {
	public GameObject hazardPrefab;
	public bool startInUpDirection;
	private float hazardForceScaleFactor;
	private bool hasScreenDimensions;
	private Vector3 screenDimensions;

	private void Start () {
		hasScreenDimensions = false;
		getScreenDimensions();
	}

	private void getScreenDimensions(){
		if(!hasScreenDimensions){
			Vector3 screenBoundaries = new Vector3(Screen.width, Screen.height, 0);
			// Maps the top-right screen pixel to world space; its x is the right edge in world
			// units.
			screenDimensions = Camera.main.ScreenToWorldPoint(screenBoundaries);

			hasScreenDimensions = true;
		}
	}

	public void spawn(){
		getScreenDimensions();

		float itemSpawnPosInc = 0.5f;
		// x sits half a world unit beyond the right edge, at height 0.
		Vector2 spawnVector = new Vector2(screenDimensions.x + itemSpawnPosInc, 0);
		Vector2 directionVector = new Vector2(-1, 0);

		spawnPrefabWithDirection(hazardPrefab, spawnVector, directionVector,
								 hazardForceScaleFactor);
	}

	private void spawnPrefabWithDirection(GameObject prefab, Vector2 position, Vector2 direction,
										  float forceScaleFactor){
		GameObject newObj = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		// Unit length, so only the scale factor sets the force's size.
		direction.Normalize();
		// Set on the new instance before its Start reads it.
		newObj.GetComponent<SliderJointOscillation>().startInUpDirection = startInUpDirection;
		// Reads the field rather than the forceScaleFactor parameter; both hold the same value
		// when called from spawn.
		newObj.rigidbody2D.AddForce(direction*hazardForceScaleFactor);
	}

	public void setHazardMovementForceScale(float forceScale){
		hazardForceScaleFactor = forceScale;
	}
}
