/*
 * Ends the coin streak when coins reach this trigger. A coin entering resets the streak unless the
 * dragon's powerup is exactly a CoinMagnetPowerup. A coin leaving fully past the left edge is
 * destroyed and also resets it, while jackpot coins that pass are destroyed without touching the
 * streak.
 */
using UnityEngine;
using AssemblyCSharp;

public class CoinStreakEnd : MonoBehaviour
{
	private GameController gameController;
	private PowerupManager powerupManager;
	
	// Use this for initialization
	void Start ()
	{
		GameObject controller = GameObject.FindWithTag ("GameController");
		if (controller != null) {
			gameController = controller.GetComponent<GameController>();
		}
		if (gameController == null) {
			Debug.Log("Cannot find 'Game Controller' script.");
		}

		powerupManager = GameObject.FindGameObjectWithTag("PowerupManager").GetComponent<PowerupManager>();
		
		if (powerupManager == null) {
			Debug.Log("could not get powerup manager script from coin streak end script.");
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Powerup powerup = powerupManager.dragonPowerup();

		if(other.tag.Equals ("Coin"))
		{
			if(powerup != null && powerup.GetType() == typeof(CoinMagnetPowerup))
			{
				return;
			}
			gameController.resetCoinStreak();
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag.Equals ("Coin"))
		{
			// A coin counts as passed only when its right edge is left of this collider's left
			// edge; coins leaving on the other side are kept.
			if(other.bounds.max.x < collider2D.bounds.min.x)
			{
				Destroy (other.gameObject);
				gameController.resetCoinStreak();
			}
		} else if(other.tag.Equals ("JackpotCoin"))
		{
			if(other.bounds.max.x < collider2D.bounds.min.x)
			{
				Destroy (other.gameObject);
			}
		}
	}
}
