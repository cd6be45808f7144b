/*
 * Handles the player picking up coins. When a trigger with the "Coin" or "JackpotCoin" tag is
 * entered, it plays a throttled coin sound and moves a shared explosion emitter to the coin to
 * emit a burst. It then destroys the coin and reports health and score to the game controller.
 * Only standard coins also advance the coin streak and the stats manager's collected count. Start
 * must run before any trigger, since it fills the references those handlers use.
 */
using UnityEngine;
using System.Collections;

public class DestroyCoin : MonoBehaviour
{
    public int scoreValue;
    public int jackpotCoinValue;
    GameController gameController;
    GameObject coinExplosionEmitter;
    public int healthIncrement;

    PlayerStatsManager statsManager;
    DragonControl dragonControl;
    bool canPlayCoinSound;
    HUDJuicer hudJuicer;

    void Start ()
    {
        GameObject gameControllerObject = GameObject.FindWithTag ("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent <GameController> ();
            // The stats manager is read from the GameController's own object, so it stays null
            // when no tagged controller is found.
            statsManager = gameController.GetComponent<PlayerStatsManager>(); // Store our StatsManager script
        }

        GameObject hudJuicerObject = GameObject.Find("HUDJuicer");
        if (hudJuicerObject != null)
        {
            hudJuicer = hudJuicerObject.GetComponent<HUDJuicer>();
        }

        coinExplosionEmitter = GameObject.FindWithTag("CoinExplode");
        dragonControl = GetComponent<DragonControl>();
        canPlayCoinSound = true;
    }

    // MARK -- Collision Methods
    void OnTriggerEnter2D(Collider2D other)
    {
        // While the dragon is dying, coin contacts are ignored entirely: nothing is destroyed,
        // scored or healed.
        if (dragonControl.isDying)
        {
            return;
        }

        string collisionTag = other.collider2D.tag;

        if (collisionTag.Equals("Coin"))
        {
            handleStandardCoinCollision(other);
        }
        else if(collisionTag.Equals("JackpotCoin"))
        {
            handleJackpotCoinCollision(other);
        }
    }

    void handleStandardCoinCollision(Collider2D other)
    {
        if (canPlayCoinSound)
        {
            // Clearing the flag before the 0.1 s reset means coins collected in that window still
            // score but play no sound.
            canPlayCoinSound = false;
            SoundFXManager.playSound(SFXType.Coin);
            StartCoroutine(resetCanPlayCoinSound());
        }

        // One emitter found by tag serves every coin, so it is moved onto each coin before
        // emitting; with no tagged object the burst is skipped.
        if (coinExplosionEmitter)
        {
            coinExplosionEmitter.transform.position = other.collider2D.transform.position;
            coinExplosionEmitter.particleEmitter.Emit();
        }

        Destroy(other.gameObject);
        gameController.incrementHealth(healthIncrement);
        gameController.AddScore(scoreValue);
        gameController.incrementCoinStreak();

        // Updates our current coin count
        statsManager.incrementCurrentCoinsCollected();
    }


    void handleJackpotCoinCollision(Collider2D other)
    {
        if (canPlayCoinSound)
        {
            canPlayCoinSound = false;
            SoundFXManager.playSound(SFXType.Coin, 0.25f, 0);
            StartCoroutine(resetCanPlayCoinSound());
        }
        if (coinExplosionEmitter)
        {
            coinExplosionEmitter.transform.position = other.collider2D.transform.position;
            coinExplosionEmitter.particleEmitter.Emit();

        }

        // Unlike a standard coin, a jackpot coin adds its own value but leaves the streak and
        // collected-coin count unchanged.
        Destroy(other.gameObject);
        gameController.incrementHealth(healthIncrement);
        gameController.AddScore(jackpotCoinValue);
    }

    /// <summary>
    /// Restores sound after 0.1 s, so at most one coin sound plays per window.
    /// </summary>
    IEnumerator resetCanPlayCoinSound()
    {
        yield return new WaitForSeconds (0.1f);
        canPlayCoinSound = true;
    }
}
