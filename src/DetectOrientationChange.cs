/*
 * Keeps camera zoom, UI layout and player gravity in step with screen orientation. Start applies
 * all three once. Update reapplies them whenever Screen.width differs from the width recorded at
 * the last refresh, and then records the new width.
 */
using UnityEngine;

/// <summary>
/// Handles automatic UI resposivenss for Orientation change.
/// </summary>
public class DetectOrientationChange : MonoBehaviour
{
    GameController gameController;
    DragonControl dragonControl;
    float currenScreenWidth;

    // Use this for initialization
    void Start ()
    {
        // Recording the width first stops the first Update from repeating the setup.
        currenScreenWidth = Screen.width;
        getGameControllerScript();
        getDragonControlScript();
        updateCamera();
        gameController.updateUIForOrientationChange();

        // The player is optional here; gravity is only adjusted when a tagged object with
        // DragonControl was found.
        if (dragonControl)
        {
            dragonControl.updateGravityScaleForOrientation();
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // Detect Orientation Update Positions + Position of Camera
        if (orientationChanged())
        {
            // Any width change counts, even a resize that keeps the same orientation, and storing
            // it makes each change fire only once.
            currenScreenWidth = Screen.width;
            updateCamera();
            gameController.updateUIForOrientationChange();

            if (dragonControl)
            {
                dragonControl.updateGravityScaleForOrientation();
            }
        }
    }

    void getGameControllerScript()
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
    }

    void getDragonControlScript()
    {
        GameObject dragonControlObject = GameObject.FindWithTag("Player");
        
        if (dragonControlObject != null)
        {
            dragonControl = dragonControlObject.GetComponent<DragonControl> ();
        }
        if (dragonControl == null)
        {
            Debug.Log ("Cannot find 'DragonController' script.");
        }
    }
    
    void updateCamera()
    {
        float cameraLandscapeValue = 5;
        // For example, 1920x1080 gives size 5, while portrait or a square screen gives 10, showing
        // twice the world height.
        if (!isLandscape())
        {
            cameraLandscapeValue = 10;
        }
        
        Camera.main.orthographicSize = cameraLandscapeValue;
    }

    bool isLandscape()
    {
        return (Screen.width > Screen.height);
    }

    bool orientationChanged()
    {
        return (currenScreenWidth != Screen.width);
    }
}
