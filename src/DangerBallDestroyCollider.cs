using UnityEngine;

public class DangerBallDestroyCollider : MonoBehaviour
{
    GameController gameController;

    // Use this for initialization
    void Start ()
    {

        GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent <GameController> ();
        }
        if (gameController == null)
        {
            Debug.Log ("Cannot find 'Game Controller' script.");
        }

        // Dynamically set width and height based on screen resolution.
        Vector3 colliderSize = new Vector3(Screen.width, Screen.height, 0);
        // Top-right screen corner in world space; the code treats these as the view's half-height
        // and half-width.
        float cameraHeight = Camera.main.ScreenToWorldPoint(colliderSize).y;
        float cameraWidth = Camera.main.ScreenToWorldPoint(colliderSize).x;
        float colliderThickness = 0.05f;

        // X = width, Y = height.
        GetComponent<BoxCollider2D>().size = new Vector2(colliderThickness, cameraHeight * 2);

        // Set collider's position to be just off-left of screen.
        GetComponent<BoxCollider2D>().transform.position = new Vector3( -cameraWidth - (colliderThickness * 0.5f), 0, 0);
    }

    // MARK -- Trigger Detection
	void OnTriggerExit2D (Collider2D other)
    {
        // Scores only when the ball has fully passed the collider's left edge, so exits on other
        // sides award nothing.
        if (other.name.Equals("OscillatingDangerBall") && other.bounds.max.x < this.collider2D.bounds.min.x)
        {
            Destroy(other.gameObject);
            gameController.AddScore(1);
        }
	}
}
