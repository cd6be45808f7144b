/*
 * Removes every object whose 2D collider leaves this trigger area, whatever its tag, so anything
 * drifting past the boundary is destroyed rather than left alive off screen.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
    public int scoreValue;

    GameController gameController;

    // MARK -- Start/Destroy Methods
    void Start ()
    {
        getGameController();
    }

	/// <summary>
	/// Runs on exit rather than entry, so an object is only removed once it has fully left the
	/// trigger.
	/// </summary>
	void OnTriggerExit2D (Collider2D other)
    {
        Destroy(other.gameObject);
	}

    void getGameController()
    {
        GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
        if (gameControllerObject)
        {
            gameController = gameControllerObject.GetComponent <GameController> ();
        }
        if (!gameController)
        {
            Debug.Log ("Cannot find 'Game Controller' script.");
        }
    }
}
