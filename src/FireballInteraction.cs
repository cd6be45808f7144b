/*
 * Kills the player's dragon when it enters this fireball's trigger, unless it is already dying,
 * and plays a burst from a shared scene emitter at the fireball's position.
 */
using UnityEngine;

public class FireballInteraction : MonoBehaviour {
	private ParticleEmitter hitEmitter;
	
	void Start () {
		hitEmitter = GameObject.Find("Fireball Interaction Emitter").GetComponent<ParticleEmitter>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag.Equals("Player")) {
			DragonControl dragon = other.gameObject.GetComponent<DragonControl>();
			if (dragon && !dragon.isDying) {
				dragon.killDragon();
				hitEmitter.transform.position = transform.position;
				hitEmitter.Emit();
			}
		}
	}
}
