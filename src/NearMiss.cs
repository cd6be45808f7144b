/*
 * When a collider tagged Player leaves this object's trigger, logs the event and spawns
 * nearMissGraphic at this object's position and rotation. Start looks up the GameController by tag
 * and logs if it is missing.
 */
using UnityEngine;

// MARK: NearMiss

public class NearMiss : MonoBehaviour {

    public int scoreValue;

    private GameController gameController;

	// Use this for initialization
	void Start () {
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        if (gameController == null)
        {
            Debug.Log("Cannot find 'Game Controller' script.");
        }
	}

    // MARK: Trigger Methods
    void OnTriggerExit2D(Collider2D other)
    {
		if (other.CompareTag("Player")) {
			Debug.Log ("NearMiss");
			// The graphic appears on trigger exit, as the player leaves the zone, not on entry;
			// nearMissGraphic must be assigned in the inspector.
			Instantiate(nearMissGraphic, transform.position, transform.rotation);
		}
    }

	// MARK: UI
	public GameObject nearMissGraphic;
}
