/*
 * Drives a treasure chest sprite from the saved TreasureChestOpened flag in PlayerPrefs. When the
 * chest is open, a child renderer shows the current unlockable's sprite. Tapping an opened chest
 * sends a progress of 1 or 0 to the unlockable progress bar, then saves the chest as closed and
 * shows the closed sprite. After the bar's 0.15 s tween, a coroutine re-reads the flag and
 * refreshes the sprite again.
 */
using UnityEngine;
using System.Collections;

public class TreasureChestManager : MonoBehaviour {

public Sprite chestClosedSprite;
public Sprite chestOpenSprite;

private SpriteRenderer revealedHatRenderer;
private UnlockablesManager unlockablesManager;

    void Awake() {
        // The child renderer is cached in Awake so setChestToOpen can use it even if called before
        // Start.
        revealedHatRenderer = transform.FindChild("Revealed Hat").GetComponent<SpriteRenderer>();
    }

    void Start () {
        unlockablesManager = GameObject.Find("Unlockables Manager").GetComponent<UnlockablesManager>();
    }

    void OnMouseUpAsButton() {

        if(chestShouldBeOpen()) {

            int value = PlayerPrefs.GetInt("AllUnlockablesAreUnlocked", 0);
            // Progress is all or nothing: 1 when the saved all-unlocked flag equals 1, otherwise
            // 0.
            float progress = value == 1 ? 1 : 0;
  
            updateWithProgress(progress);
        }
        // These run on every tap, whether or not the chest was open.
        setChestToOpen(false);
         updateChestSpriteWithOpenFlag(false);

    }

    private void updateChestSpriteWithOpenFlag(bool open) {

        // Opening copies the sprite from the unlockables manager's current unlockable, so that
        // manager must already be found by Start.
        Sprite chestSprite = open ? chestOpenSprite : chestClosedSprite;
         GetComponent<SpriteRenderer>().sprite = chestSprite;

        if(open) {
            revealedHatRenderer.sprite = unlockablesManager.currentUnlockable.GetComponent<SpriteRenderer>().sprite;
        }

        revealedHatRenderer.enabled = open;
    }

    public void updateChestSprite() {
        updateChestSpriteWithOpenFlag(chestShouldBeOpen());
    }

    private bool chestShouldBeOpen() {
        int chestOpenedInt = PlayerPrefs.GetInt("TreasureChestOpened", 0);
        return chestOpenedInt == 1;
    }

    private IEnumerator updateChestSpriteAfterDuration(float duration) {
        yield return new WaitForSeconds(duration);
        updateChestSpriteWithOpenFlag(chestShouldBeOpen());
    }


    public void setChestToOpen(bool open) {
        int setOpenValue = open ? 1 : 0;
        PlayerPrefs.SetInt("TreasureChestOpened", setOpenValue);

        // Closing hides the revealed hat right away. Opening only saves the flag, and the hat
        // appears on the next sprite update.
        if(!open) {
            revealedHatRenderer.enabled = open;
        }
    }

    /// <summary>
    /// The same 0.15 s drives the bar tween and the delay before the sprite refresh, so both finish
    /// together.
    /// </summary>
    public void updateWithProgress(float progress){
        float duration = 0.15f;
        GameObject progressObj = GameObject.FindGameObjectWithTag("Unlockable Progress Mask");
        progressObj.GetComponent<UnlockableProgress>().animateProgress(progress, duration);
        StartCoroutine(updateChestSpriteAfterDuration(duration));
    }
}
