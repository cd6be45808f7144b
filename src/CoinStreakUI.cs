using UnityEngine;

/// <summary>
/// Shows the coin-streak banner only while the streak multiplier is above 1, and dims banner and
/// digits while a DangerBall overlaps this trigger. With forHomeScreen set, multiplier tracking and
/// the dead-player alpha reset are skipped.
/// </summary>
public class CoinStreakUI : MonoBehaviour
{
    public bool forHomeScreen; // If 'True', CoinStreakUI will behave differently
    public float dimValue; // alpha value UI will dim when near Danger Ball
    GameController gameController;
    float recordedScoreMultiplier; // the Score Multiplier recorded at the start of each frame. Used to shift UI or play animation when multiplier changes.
    SpriteRenderer coinStreakBannerRenderer;
    CoinStreakDigitAdjustAlpha coinStreakDigitAlphaAdjuster;
    Vector3 originalScale;

    // Use this for initialization
    void Start () {
        getGameControllerScript();
        getCoinStreakBannerRenderer();
        getCoinStreakDigitAlphaAdjuster();
        // On the home screen the banner is visible from the start; in game it stays hidden until
        // the multiplier rises above 1.
        coinStreakBannerRenderer.enabled = forHomeScreen;

        // Starting at 1 matches the hidden banner, so nothing changes until the multiplier first
        // differs from 1.
        recordedScoreMultiplier = 1;
        // bounceInWithDuration tweens back to this scale; called before Start it would tween to
        // zero.
        originalScale = transform.localScale;
    }

    public void bounceInWithDuration(float duration)
    {
        // Snapping to zero first makes the overshoot always grow from nothing, even mid
        // bounce-out.
        transform.localScale = Vector3.zero;
        Juicebox.juice.TweenScale(gameObject, originalScale, duration, JuiceboxTween.overshootOut);
    }

    public void bounceOutWithDuration(float duration)
    {
        Juicebox.juice.TweenScale(gameObject, Vector3.zero, duration, JuiceboxTween.overshootIn);
    }

    // Update is called once per frame
    void Update () {
        if (!forHomeScreen && shouldShiftOrAnimateUIForMultiplierChange())
        {
            recordedScoreMultiplier = gameController.scoreMultiplierForCurrentStreak();
            updateUIForRecordedScoreMultiplier();
        }

        // Checked every frame, so full alpha returns once the player is gone even if no DangerBall
        // exit fires.
        resetCoinStreakAlphaIfPlayerIsDead();
    }

    void resetCoinStreakAlphaIfPlayerIsDead()
    {
        if (!forHomeScreen && gameController.player == null)
        {
            adjustAlpha(1);
        }
    }

    // MARK -- Start Methods

    void getCoinStreakBannerRenderer()
    {
        GameObject streakBanner = transform.FindChild("Coin Streak Banner").gameObject;
        coinStreakBannerRenderer = streakBanner.GetComponent<SpriteRenderer>();
    }

    void getCoinStreakDigitAlphaAdjuster()
    {
        GameObject streakDigits = transform.FindChild("Coin Streak Digits").gameObject;
        coinStreakDigitAlphaAdjuster = streakDigits.GetComponent<CoinStreakDigitAdjustAlpha>();
    }

    void getGameControllerScript()
    {
        GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent <GameController> ();
        }
    }

    // MARK -- Update Methods

    bool shouldShiftOrAnimateUIForMultiplierChange()
    {
        return recordedScoreMultiplier != gameController.scoreMultiplierForCurrentStreak();
    }

    void updateUIForRecordedScoreMultiplier()
    {
        // A multiplier below 1 leaves the banner as it was.
        if (recordedScoreMultiplier == 1)
        {
            coinStreakBannerRenderer.enabled = false;
        }

        if (recordedScoreMultiplier > 1)
        {
            coinStreakBannerRenderer.enabled = true;
        }
    }

    // MARK -- Collision Methods

    void adjustStreakBannerAlpha(float alpha)
    {
        // A white tint keeps the sprite's own colours; only the alpha changes.
        Color newColor = new Color(1, 1, 1, alpha);
        coinStreakBannerRenderer.color = newColor; 
    }

    void adjustAlpha(float alpha)
    {
        adjustStreakBannerAlpha(alpha);
        coinStreakDigitAlphaAdjuster.adjustAlpha(alpha);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // If Danger Ball gets too close, dim the UI.
        if (other.CompareTag("DangerBall"))
        {

            // dimValue is used as an alpha, so it is read on the 0 to 1 scale.
            adjustAlpha(dimValue);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // When Danger Ball moves away, restore the UI.
        if (other.CompareTag("DangerBall"))
        {
            adjustAlpha(1);
        }
    }
}
