/*
 * Makes the dragon explode when the player collides with this object's collider.
 */
using UnityEngine;

public class BottomBounds : MonoBehaviour {

	private DragonControl dragonControl;
	private GameController gameController;

	// Use this for initialization
	void Start () {
		GameObject dragon = GameObject.FindWithTag ("Player");
		GameObject controller = GameObject.FindWithTag ("GameController");
		
		if (dragon != null) {
			dragonControl = dragon.GetComponent<DragonControl>();
			gameController = controller.GetComponent<GameController>();
		}
		
		if (dragonControl == null) {
			Debug.Log("could not find dragon control script.");
		}

		if(gameController == null)
		{
			Debug.Log ("could not find game controller script in Bottom bounds script");
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{

		// dragonControl goes through Unity's object truth test, so collisions are ignored if Start
		// did not find the script.
		if(other.collider.tag.Equals("Player") && dragonControl)
		{
			dragonControl.explode();
		}
	}

}
