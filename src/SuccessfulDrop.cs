/*
 * When an object tagged "Dropped" enters this trigger, it moves the shared drop-particle emitter
 * here, emits one burst, and destroys the object.
 */
using UnityEngine;

public class SuccessfulDrop : MonoBehaviour {

	private GameController gameControllerScript;
	private GameObject dropParticleEmitter;
	
	// Use this for initialization
	void Start () {
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		
		if (gameControllerScript == null) {
			Debug.Log("could not find player object in succesful drop script");
		}

		// Found once by tag and reused, being moved to each drop as it happens.
		dropParticleEmitter = GameObject.FindWithTag("DropParticles");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other) {	

		if(other.tag.Equals("Dropped")) {
			dropParticleEmitter.transform.position = transform.collider2D.transform.position;
			dropParticleEmitter.particleEmitter.Emit();

			Destroy(other.gameObject);
		}			
	}
}
