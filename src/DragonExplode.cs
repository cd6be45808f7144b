/*
 * Declares only a private particle emitter field and has no behavior.
 */
using UnityEngine;

public class DragonExplode : MonoBehaviour {

	private ParticleEmitter particle;
}
