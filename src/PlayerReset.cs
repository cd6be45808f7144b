/*
 * Remembers the start position and teleports the object back there when it collides with a
 * collider tagged DangerBall.
 */
using UnityEngine;

public class PlayerReset : MonoBehaviour {

    private Vector2 originalPosition;

    // Use this for initialization
    void Start()
    {
        // Stored as a Vector2, so z is dropped and a reset puts z at 0.
        originalPosition = transform.position;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag.Equals("DangerBall"))
        {
            transform.position = originalPosition;
        }
    }
}
