/*
 * Spawns an oscillating hazard prefab just past the right screen edge each time spawn is called.
 * Its children are found by name: the spring anchor's joint length comes from oscillationRadius,
 * and the danger ball gets a vertical push whose sign follows rotateClockwise. The anchor and the
 * coin are pushed left by the scale set through setHazardMovementForceScale, which stays 0 until
 * that method is called.
 */
using UnityEngine;

public class OscillatingHazardSpawner : MonoBehaviour {
	
	public GameObject hazardPrefab;

	private Vector3 screenDimensions;
	private float hazardForceScaleFactor;

	public float oscillationForceScaleFactor;
	public float oscillationRadius;

	public bool rotateClockwise = true;
	public bool spawnAtCenterY = false;

	private bool hasScreenDimensions = false;

	void Start () {
		// This overrides any inspector value, so spawnAtCenterY is false unless set after Start.
		spawnAtCenterY = false;
		hasScreenDimensions = false;
		getScreenDimensions();
	}

	// MARK: Helpers

	private void getScreenDimensions() {
		// Computed once and cached; spawn also calls this, so spawning before Start still has
		// dimensions.
		if (!hasScreenDimensions) {
			Vector3 screenData = new Vector3(Screen.width, Screen.height, 0);
			screenDimensions = Camera.main.ScreenToWorldPoint(screenData);
			hasScreenDimensions = true;
		}
	}

	// MARK: Spawn

	public void spawn() {
		getScreenDimensions ();

		// The int overload of Random.Range excludes its maximum, so the height is a whole number
		// from -3 to 2.
		float randomHeight = spawnAtCenterY ? 0 : Random.Range(-3, 3);
		float xOffset = 0.5f;
		Vector2 position = new Vector2 (screenDimensions.x + xOffset, randomHeight);

		// Clockwise gives a downward first push on the danger ball.
		float direction = rotateClockwise ? -1 : 1;
		Vector2 travelDirection = Vector2.up * direction; // positive is up
		
		spawnPrefabWithDirection(hazardPrefab, position, travelDirection, oscillationForceScaleFactor);
	}

	private void spawnPrefabWithDirection(GameObject prefab, Vector2 position, Vector2 direction, float oscillationForceScale) {
		GameObject aObject = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		direction.Normalize();

		 // The children must be named exactly as shown, or the .gameObject access throws.
		 GameObject aObjectOscillatingDangerBall = aObject.transform.Find ("OscillatingDangerBall").gameObject;
		 GameObject aObjectSpringAnchor = aObject.transform.Find ("SpringAnchor").gameObject;
		GameObject aObjectCoin = aObject.transform.Find ("Coin").gameObject;

		// The joint distance is twice oscillationRadius.
		aObjectSpringAnchor.GetComponent<DistanceJoint2D>().distance = oscillationRadius * 2;
		aObjectOscillatingDangerBall.rigidbody2D.AddForce((direction * oscillationForceScale));

		Vector2 horizontalDirection = new Vector2 (-1, 0);
		aObjectSpringAnchor.rigidbody2D.AddForce(horizontalDirection * hazardForceScaleFactor);
		aObjectCoin.rigidbody2D.AddForce(horizontalDirection * hazardForceScaleFactor);
	}
	
	public void setHazardMovementForceScale(float forceScale){
		hazardForceScaleFactor = forceScale;
	}
}
