using UnityEngine;

/// <summary>
/// Only logs collisions with the player.
/// </summary>
public class PowerupCollider : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.collider.tag.Equals("Player")) {
			Debug.Log("powerup collided with");
		}
	}
}
