using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GenericParticleEmitter : MonoBehaviour
{
	/// <summary>
	/// Tags of the collisions that spawn the effect.
	/// </summary>
	public List<string> colliderTags = new List<string>();
	public GameObject particleEffect;

	public float secondsBeforeParticleDeath;

	private GameObject particleExplosion;

	void OnCollisionEnter2D(Collision2D other)
	{
		if (shouldCollide(other.gameObject.tag)) {
			useParticleEmmiterWithTransform(other.transform);
		}
	}

	/// <summary>
	/// Only the latest explosion is stored, so overlapping collisions destroy only the newest
	/// instance; earlier ones remain.
	/// </summary>
	private IEnumerator waitBeforeParticleDeath() {
		yield return new WaitForSeconds(secondsBeforeParticleDeath);
		Destroy(particleExplosion);
	}

	private bool shouldCollide(string tag)
	{
		// A list with exactly one entry matches any tag, whatever that entry is.
		return colliderTags.Contains(tag) || colliderTags.Count == 1;
	}

	private void useParticleEmmiterWithTransform(Transform transform)
	{
		if (particleEffect) {
			particleExplosion = Instantiate(
												particleEffect,
												transform.position,
												transform.rotation
											) as GameObject;
			
			StartCoroutine(waitBeforeParticleDeath());
		}
	}
}
