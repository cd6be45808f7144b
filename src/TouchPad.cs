/*
 * Routes taps on a touch-sensitive collider to one of four actions: the play/pause button, the
 * music toggle, the sound-effects toggle, or a dragon jump. Start caches every referenced object
 * and component by name or tag. OnMouseDown then converts the tap to world space and tests it
 * against each button's collider bounds, in that order. Pausing and resuming the game also pauses
 * or resumes the alert sounds, the health bar animation, the music and the banner. It also toggles
 * every object in objectsToDeactiveOnPause.
 */
using UnityEngine;

public class TouchPad : MonoBehaviour {

    public GameObject[] objectsToDeactiveOnPause;

    private DragonControl dragonControlScript;
    private GameController gameControllerScript;
    private PlayPauseButton playPauseButtonScript;
    private GameObject babyDragon;
    private GameObject playPauseButton;
    private GameObject musicButton;
    private GameObject sfxButton;
    private TimeManager timeManager;
    private Camera mainCamera;

    /// <summary>
    /// Records whether the banner was already visible when pausing, so resuming hides it only if
    /// the pause was what showed it.
    /// </summary>
    private bool wasAlreadyShowingBanner = false;

    private StartScreenDummyHUD dummyHUD;

    void Start () {
        getDummyHUD();
        getDragonControlScript();
        getGameControllerScript();
        getPlayPauseButtonScript();
        getTimeManagerScript();
        getMainCamera();
        getMusicButton();
        getSFXButton();
    }

    /// <summary>
    /// Sets every listed object active or inactive together. On resume true is passed to reactivate
    /// them, and on pause false hides them.
    /// </summary>
    private void setActiveStateForPause(bool active) {
        foreach(GameObject obj in objectsToDeactiveOnPause) {
            obj.SetActive(active);
        }
    }

    void OnMouseDown() {
        // The play/pause button is checked first and is ignored while the dragon is dying. If no
        // button was found, the bounds are a zero-size box at the world origin, which a tap almost
        // never hits.
        if(boundsTapped(getPlayPauseButtonBounds()) && dragonControlScript.isDying == false) {

            // The state is read before togglePause runs, so true here means this tap resumes the
            // game.
            bool didWePause = playPauseButtonScript.paused;

            if(didWePause) {

                if(dummyHUD != null) {
                    dummyHUD.hideSoundFXButtons();
                }

                // Resume path: restarts the alert sounds and the health bar animation that the
                // pause path froze.
                GameObject.Find("GameController").GetComponent<AlertSFXManager>().continueAlert();
                GameObject.Find("PowerupManager").GetComponent<AlertSFXManager>().continueAlert();
                GameObject.Find("Health Bar").GetComponent<HealthbarAlertAnimator>().continueAnimation();

                // The banner is hidden only when it was not visible before the pause.
                if(!wasAlreadyShowingBanner){
                    // unshow the admob banner.
                    GameObject.Find("AdMob Camera").GetComponent<AdMobBannerPlugin>().hideBanner();
                }



                SoundFXManager.resumeMusic();
            }
            else {

                if(dummyHUD != null) {
                    dummyHUD.showSoundFXButtons();
                }

                GameObject.Find("GameController").GetComponent<AlertSFXManager>().pauseAlert();
                GameObject.Find("PowerupManager").GetComponent<AlertSFXManager>().pauseAlert();
                GameObject.Find("Health Bar").GetComponent<HealthbarAlertAnimator>().pauseAnimation();

                // The banner state is captured before showBanner, which would otherwise make
                // isShowing report true.
                wasAlreadyShowingBanner = GameObject.Find("AdMob Camera").GetComponent<AdMobBannerPlugin>().isShowing;
                // show the admob banner.
                GameObject.Find("AdMob Camera").GetComponent<AdMobBannerPlugin>().showBanner();

              

                SoundFXManager.pauseMusic();
            }

            // This runs before togglePause so it uses the pre-toggle state. Resuming (true)
            // reactivates the objects and pausing (false) deactivates them.
            setActiveStateForPause(didWePause);
            playPauseButtonScript.togglePause();
        }
        else if (boundsTapped(musicButton.collider2D.bounds)) {
            musicButton.GetComponent<ToggleMusic>().toggleMusic();
        }
        else if (boundsTapped(sfxButton.collider2D.bounds)) {
            sfxButton.GetComponent<ToggleSoundFX>().toggleSoundFX();
        }
        else {
            // Any tap outside the buttons makes the dragon jump, unless no dragon was found or the
            // time manager reports a pause.
            if(dragonControlScript != null && timeManager.isPaused() == false) {
                dragonControlScript.jump();    
            }
        }
    } 

    private void getDummyHUD() {
        GameObject dummyHUDObject = GameObject.Find("Start Screen Dummy HUD");
        if(dummyHUDObject != null) {
            dummyHUD = dummyHUDObject.GetComponent<StartScreenDummyHUD>();
        }
    }

    private void getDragonControlScript() {
        babyDragon = GameObject.FindWithTag("Player");
        if(babyDragon != null) {   
            dragonControlScript = babyDragon.GetComponent<DragonControl>();   
        }
        else {
            Debug.Log("could not find baby dragon in TouchPad script.");  
        }

    }

    private void getGameControllerScript() {
        // The null check only covers a tagged object that lacks a GameController component.
        gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        if (gameControllerScript == null) {
            Debug.Log("could not find player object in succesful drop script");
        }
    }

    private void getTimeManagerScript(){
        timeManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<TimeManager>();

        if (timeManager == null)
        {
            Debug.Log("could not find time manager script in touch pad script.");
        }
    }

    private void getPlayPauseButtonScript() {
        playPauseButton = GameObject.FindWithTag("PlayPauseButton");

        if (playPauseButton != null) {
            // The PlayPauseButton component is taken from a second lookup of the same tag.
            playPauseButtonScript = GameObject.FindGameObjectWithTag("PlayPauseButton").GetComponent<PlayPauseButton>();

            if (playPauseButtonScript == null) {
                Debug.Log("could not find PlayPauseButton script in TouchPad script");
            }
        } else {
            Debug.Log("could not find PlayPauseButton Game Object in TouchPad script.");
        }
    }

    private void getMusicButton() {
        musicButton = GameObject.Find("Music Button");
    }

    private void getSFXButton() {
        sfxButton = GameObject.Find("SFX Button");
    }

    private void getMainCamera() {
        // Takes the Camera component from the object tagged MainCamera. boundsTapped depends on
        // this camera.
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
        if(mainCamera == null) {
            Debug.Log("could not find main camera in TouchPad script.");
        }
    }

    /// <summary>
    /// Projects the mouse position through the main camera and tests only x and y, with inclusive
    /// edges. For example, with bounds from (1,2) to (3,4) and a tap at (3,2.5), x passes as
    /// 1&lt;=3&lt;=3 and y passes as 2&lt;=2.5&lt;=4, so the result is true.
    /// </summary>
    private bool boundsTapped(Bounds bounds) {
        Vector3 tap = mainCamera.ScreenToWorldPoint(Input.mousePosition);

        bool inCorrectXBounds = bounds.min.x <= tap.x && bounds.max.x >= tap.x;
        bool inCorrectYBounds = bounds.min.y <= tap.y && bounds.max.y >= tap.y;

        return inCorrectXBounds && inCorrectYBounds;
    }

    /// <summary>
    /// Returns the dragon's collider bounds, or an empty default Bounds when no dragon was found.
    /// </summary>
    private Bounds getPlayerBounds(){
        Bounds bounds = new Bounds();
        if (babyDragon){
            bounds = babyDragon.collider2D.bounds;
        }
        return bounds;
    }

    /// <summary>
    /// Same fallback as getPlayerBounds: an empty default Bounds when the button object is missing.
    /// </summary>
    private Bounds getPlayPauseButtonBounds(){
        Bounds bounds = new Bounds();
        if (playPauseButton){
            bounds = playPauseButton.collider2D.bounds;
        }
        return bounds;
    }

}
