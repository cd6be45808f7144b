using UnityEngine;

public class RandomRotator : MonoBehaviour {

	public float tumble;


	// Use this for initialization
	void Start () {
		// Scales tumble by 100, so a tumble of 2 spins at 200 degrees per second.
		rigidbody2D.angularVelocity = tumble * 100;
	}
}
