using UnityEngine;

/// <summary>
/// Applies a tiny random leftward push once at start.
/// </summary>
public class Orbit : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Random.Range with ints excludes the upper bound, so the force is always negative, at
        // most about 0.0001.
        rigidbody2D.AddForce(Vector2.right * Random.Range(-1, -1000000) / 9000000000.0f);
	}
}
