/*
 * Spawns a copy of particleEffect at the position and rotation of whatever this object collides
 * with, if that object's tag is in colliderTags. Each copy is destroyed secondsBeforeParticleDeath
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GenericParticleEmitter : MonoBehaviour
{
	/// <summary>
	/// Tags are matched exactly and case-sensitively; an empty list means no collision spawns
	/// anything.
	/// </summary>
	public List<string> colliderTags = new List<string>();
	public GameObject particleEffect;

	public float secondsBeforeParticleDeath;

	void OnCollisionEnter2D(Collision2D other)
	{
		if (shouldCollide(other.gameObject.tag)) {
			useParticleEmmiterWithTransform(other.transform);
		}
	}

	/// <summary>
	/// Each explosion is handed to its own timer, so overlapping collisions destroy every instance.
	/// </summary>
	private IEnumerator waitBeforeParticleDeath(GameObject explosion) {
		yield return new WaitForSeconds(secondsBeforeParticleDeath);
		Destroy(explosion);
	}

	private bool shouldCollide(string tag)
	{
		return colliderTags.Contains(tag);
	}

	private void useParticleEmmiterWithTransform(Transform transform)
	{
		// With no particleEffect assigned, collisions are ignored.
		if (particleEffect) {
			GameObject particleExplosion = Instantiate(
												particleEffect,
												transform.position,
												transform.rotation
											) as GameObject;
			
			StartCoroutine(waitBeforeParticleDeath(particleExplosion));
		}
	}
}
