/*
 * Stretches this object's x scale with lost health each frame, reading maxHealth and currentHealth
 * from the object tagged GameController.
 */
using UnityEngine;

public class Healthbar : MonoBehaviour
{
	private GameController gameController;

	void Start ()
	{
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		
		if (gameController == null)
		{
			Debug.Log("Unable to find game controller in the healthbar script");
		}
	}
	
	void Update ()
	{

		// With a max of 100 and a current of 70, the width is 0.3.
		float xValue = (gameController.maxHealth - gameController.currentHealth) / 100f;
		
		transform.localScale = new Vector3(xValue, transform.localScale.y, transform.localScale.z);
	}
}
