/*
 * Pushes the object once at start, and moveVertically shifts it on y directly through the
 * transform.
 */
using UnityEngine;

public class ObjectMove : MonoBehaviour {

    public float speed;

    // Use this for initialization
    void Start()
    {
        // The negative sign means a positive speed pushes left, with force speed × 100.
        rigidbody2D.AddForce(Vector2.right * -speed * 100);
    }

    public void moveVertically(float points)
    {
        Vector3 hazardPosition = transform.position;
        hazardPosition.y += points;
        transform.position = hazardPosition;
    }
}
