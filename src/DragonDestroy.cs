/*
 * Destroys any 2D trigger entrant and spawns sparksBalls at its position and rotation.
 */
using UnityEngine;

public class DragonDestroy : MonoBehaviour {
	
	public GameObject sparksBalls;

	void OnTriggerEnter2D (Collider2D other)
	{
		Destroy (other.gameObject);
		Instantiate(sparksBalls, other.transform.position, other.transform.rotation);
	}
	
}
