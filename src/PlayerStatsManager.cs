/*
 * Reads and writes player stats in PlayerPrefs: high score, previous score, high streak, coins
 * collected this run, and games played. The high score and high streak are written only when the
 * new value is higher than the current best. The coin count lives in a field that is saved on
 * every increment, and resetCoinsCollected sets both the field and the saved value to 0.
 */
using UnityEngine;

// MARK: - Player Stats Manager
public class PlayerStatsManager : MonoBehaviour {
    
    private int currentHighScore;
    private int coinsCollected; 
    
    void Start(){
        // A missing key reads as 0.
        currentHighScore = PlayerPrefs.GetInt("BabyDragonHighScore");
        coinsCollected = 0;
    }
    
    public void setScore(int score){
        
        if( currentHighScore < score ){
            
            // The comparison uses the value cached at Start and updated here, not a fresh read of
            // PlayerPrefs.
            PlayerPrefs.SetInt("BabyDragonHighScore", score );
            currentHighScore = score;
        }
    }
    
    public void setPreviousScore(int score){
        
        PlayerPrefs.SetInt("BabyDragonPreviousScore", score );
    }
    
    public void setStreak(int streak)
    {
        if (getHighStreak() < streak)
        {
            // The best streak is read from PlayerPrefs on each call rather than cached.
            PlayerPrefs.SetInt("DangerDragonHighStreak", streak);
        }
    }
    
    public void incrementCurrentCoinsCollected() {
        // Pre-increment means the saved value is the new count; the first coin saves 1.
        updateCoinsCollected(++coinsCollected);
    }

    private void updateCoinsCollected(int value) {
        
        PlayerPrefs.SetInt("DangerDragonCoinsCollected", value);
    }

    
    public int getHighStreak()
    {
        return PlayerPrefs.GetInt("DangerDragonHighStreak", 0);
    }
    
    public int getHighScore(){
        return PlayerPrefs.GetInt("BabyDragonHighScore", 0);
    }
    
    public int getPreviousScore(){
        return PlayerPrefs.GetInt("BabyDragonPreviousScore", 0);
    }

    public int getPreviousCoinsCollected() {
        return PlayerPrefs.GetInt("DangerDragonCoinsCollected", 0);
    }
    
    public void incrementGamesPlayed() {
        
        int gamesPlayed = PlayerPrefs.GetInt("DangerDragonGamesPlayed", 0);
        // A missing key counts as 0, so the first call stores 1.
        PlayerPrefs.SetInt("DangerDragonGamesPlayed",  ++gamesPlayed);
    }
    
    public void resetCoinsCollected() {
        coinsCollected = 0;
        updateCoinsCollected(coinsCollected);
    }
    
}
