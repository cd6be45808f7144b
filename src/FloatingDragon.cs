/*
 * Places a thin collider under the dragon's starting spot and calls homeScreenJump on the dragon's
 * DragonControl whenever a Player-tagged collider enters it. Start must find the dragon first,
 * because the collider's width comes from the dragon's collider bounds.
 */
using UnityEngine;

public class FloatingDragon : MonoBehaviour
{
	private DragonControl dragonControlScript;

	private GameObject dragon;

	private GameObject persistentObject;

	private void Start()
	{
		getDragonControlScript();
		setupBoxColliderPosition();
	}

	private void getDragonControlScript()
	{
		dragon = GameObject.FindGameObjectWithTag("Player");
		if (dragon != null)
		{
			dragonControlScript = dragon.GetComponent<DragonControl>();
			if (dragonControlScript == null)
			{
				Debug.Log("could not find the dragon control script in Floating Dragon");
			}
		}
		else
		{
			Debug.Log("could not find the dragon game object in Floating Dragon");
		}
	}

	private void setupBoxColliderPosition()
	{
		Vector3 pixelDimensions = new Vector3(Screen.width, Screen.height, 0);
		Vector3 screenDimensions = Camera.main.ScreenToWorldPoint(pixelDimensions);
		Bounds playerBounds = getPlayerBounds();
		float distancePastEdge = 0.7f;
		// This is the same x formula GameController uses for the player: the negated top-right
		// world x, plus half the dragon width, plus 0.7. For example, 5 and a width of 1 give -5 +
		// 0.5 + 0.7 = 0.8.
		float xPosition = -screenDimensions.x + playerBounds.size.x * 0.5f + distancePastEdge;
		BoxCollider2D collider = GetComponent<BoxCollider2D>();
		collider.size = new Vector2(playerBounds.size.x, 0.1f);
		collider.transform.position = new Vector3(xPosition, -1, 0);
	}

	private Bounds getPlayerBounds()
	{
		var playerBounds = new Bounds();
		// With no dragon the bounds are empty, so the collider gets zero width.
		if (dragon)
		{
			playerBounds = dragon.collider2D.bounds;
		}
		return playerBounds;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Player")) {
			dragonControlScript.homeScreenJump();
		}
	}
}
