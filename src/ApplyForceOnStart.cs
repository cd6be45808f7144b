/*
 * Gives the 2D rigidbody one push at start along direction, normalized and then scaled by
 * forceScaleFactor.
 */
using UnityEngine;

public class ApplyForceOnStart : MonoBehaviour
{	
	public Vector2 direction;
	public float forceScaleFactor;

	void Start ()
	{
		direction.Normalize ();
		rigidbody2D.AddForce(direction * forceScaleFactor);
	}
}
