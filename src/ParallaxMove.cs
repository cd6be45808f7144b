/*
 * Pushes the object right once at start with a force of speed × 100 and records its starting
 * position, which originalPosition returns; moveVertically shifts it on y through the transform.
 */
using UnityEngine;

public class ParallaxMove : MonoBehaviour {

    public float speed;

	private Vector3 startPosition;

    // Use this for initialization
    void Start() {
		startPosition = transform.position;
        rigidbody2D.AddForce(Vector2.right * speed * 100);
    }

    public void moveVertically(float points)
    {
        Vector3 hazardPosition = transform.position;
        hazardPosition.y += points;
        transform.position = hazardPosition;
    }

	public Vector3 originalPosition() {
		return startPosition;
	}
}
