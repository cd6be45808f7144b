/*
 * Spawns three hazards just past the right screen edge, at the top, middle and bottom, and pushes
 * them left so the outer two angle toward the vertical center. The screen size is read once and
 * cached. The push strength comes from setHazardMovementForceScale and stays zero until that is
 * called.
 */
using UnityEngine;

public class HazardConvergeSpawner : MonoBehaviour
{
	public GameObject hazardPrefab;

	private float hazardForceScaleFactor;
	private bool hasScreenDimensions;
	private Vector3 screenDimensions;

	void Start()
	{
		hasScreenDimensions = false;
		getScreenDimensions();
	}

	private void getScreenDimensions()
	{
		if (!hasScreenDimensions) {
			Vector3 pixelDimensions = new Vector3(Screen.width, Screen.height, 0);
			screenDimensions = Camera.main.ScreenToWorldPoint(pixelDimensions);
			hasScreenDimensions = true;
		}
	}

	public void spawn()
	{
		getScreenDimensions();
		float xOffset = 0.5f;
		float yOffset = 0.5f;
		Vector2 topSpawnPosition = new Vector2(screenDimensions.x + xOffset, screenDimensions.y - yOffset);
		Vector2 middleSpawnPosition = new Vector2(screenDimensions.x + xOffset, 0.0f);
		Vector2 bottomSpawnPosition = new Vector2(screenDimensions.x + xOffset, -screenDimensions.y + yOffset);

		Vector2 leftDirection = new Vector2(-1.0f, 0.0f);
		// For example, a top-right world corner of (8, 5) aims the top hazard along (-8, -2.5),
		// about (-0.95, -0.30) once normalized.
		Vector2 bottomDirection = new Vector2(-screenDimensions.x, -screenDimensions.y * 0.5f);
		Vector2 topDirection = new Vector2(-screenDimensions.x, screenDimensions.y * 0.5f);
		
		spawnPrefabWithDirection(hazardPrefab, topSpawnPosition, bottomDirection, hazardForceScaleFactor);
		// The middle hazard gets 95% of the force. Because directions are normalized, each force's
		// magnitude equals its scale factor.
		spawnPrefabWithDirection(hazardPrefab, middleSpawnPosition, leftDirection, hazardForceScaleFactor * 0.95f);
		spawnPrefabWithDirection(hazardPrefab, bottomSpawnPosition, topDirection, hazardForceScaleFactor);
	}

	private void spawnPrefabWithDirection(GameObject prefab, Vector2 position, Vector2 direction, float forceScaleFactor)
	{
		GameObject newObj = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		direction.Normalize();
		// The force and the 85% shrink go to the DangerBall child, not to the spawned root.
		GameObject ball = newObj.transform.Find("DangerBall").gameObject;
		ball.transform.localScale *= 0.85f;
		ball.rigidbody2D.AddForce(direction * forceScaleFactor);
	}

	public void setHazardMovementForceScale(float forceScale)
	{
		hazardForceScaleFactor = forceScale;
	}
}
