/*
 * When an object tagged Player enters this trigger and its DragonControl is not dying, enables a
 * powerup for it through PowerupManager and adds healthIncrement to the GameController's health.
 * It then fires the particle emitter on the object named "Powerup Explode" at this collider's
 * position and destroys objectToDestroy. All references are looked up once in Start, by tag and by
 * name.
 */
using UnityEngine;

public class PowerupInteraction : MonoBehaviour {
	
	public GameObject objectToDestroy;
	private PowerupManager powerupManager;
    private GameObject emitter;
	public int healthIncrement;
    private GameController gameController;
	
	// Use this for initialization
	void Start () {
		powerupManager = GameObject.FindGameObjectWithTag("PowerupManager").GetComponent<PowerupManager>();
		if (powerupManager == null) {
			Debug.Log("could not find PowerupManger script in PowerupInteraction script");
		}

        // If no object has this name, pickups still work, just without particles.
        emitter = GameObject.Find("Powerup Explode");

        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
	}
	
	// MARK: Trigger
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// The player object must have a DragonControl component, or the next line throws.
		if (other.gameObject.tag.Equals("Player"))
		{
			// this also acts as a guard from unneccissary powerup enabling
			if (other.gameObject.GetComponent<DragonControl>().isDying) {
				return;
			}

			powerupManager.enablePowerupForObject(other.gameObject);
            gameController.incrementHealth(healthIncrement);

            if (emitter != null)
            {
                // The emitter is a single object found in the scene, so it is moved to this pickup
                // before emitting.
                emitter.transform.position = this.collider2D.transform.position;
                emitter.particleEmitter.Emit();
            }

            // objectToDestroy is set in the inspector.
            Destroy(objectToDestroy);
		}
	}
}
