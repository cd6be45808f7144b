/*
 * Gives the body one push on start: either (-10, random in [-11, 11]) times YForce, or startAngle
 * applied without YForce.
 */
using UnityEngine;

public class StartingAngle : MonoBehaviour {

	public float YForce;
	public Vector2 startAngle;
	public bool useRandomAngle = true;

	// Use this for initialization
	void Start () {

		if(useRandomAngle) {
			Vector2 newAngle = new Vector2(-10f, Random.Range(-11f, 11f));
			rigidbody2D.AddForce(newAngle * YForce);
		} else {
			rigidbody2D.AddForce(startAngle);
		}

	}
}
