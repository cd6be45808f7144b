/*
 * On a collision with a DangerBall, moves the shared bounce particle emitter (found by tag) to the
 * first contact point, emits a burst there and plays the wall bounce sound.
 */
using UnityEngine;

public class BounceEmitter : MonoBehaviour {

	private GameObject bounceEmitter;

    public BounceEmitter () 
	{
	
	}

	// Use this for initialization
	void Start () {
		bounceEmitter = GameObject.FindWithTag ("BounceParticles");
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.CompareTag("DangerBall"))
		{
			ContactPoint2D contact = collision.contacts[0];
			Vector2 bouncePosition= contact.point;

			bounceEmitter.transform.position = bouncePosition;

			bounceEmitter.particleEmitter.Emit();
			SoundFXManager.playSound(SFXType.WallBounce);
		}
	}

}
