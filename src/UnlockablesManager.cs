/*
 * Tracks progress toward unlocking a power-up item and eight hats. Each item's earned points are
 * kept in PlayerPrefs under its name and compared with a target set in the inspector. Awake builds
 * the ordered list and the name and target lookups that every other method reads, so it must run
 * before Start or executeDelayedStart. Each pass picks the first locked item and credits it with
 * collected coins, or with games played for the power-up. It then shows or hides objects by lock
 * state and gives the treasure chest its progress. Once every item is complete, a PlayerPrefs flag
 * short-circuits later passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockablesManager : MonoBehaviour {
	public GameObject hat1, hat2, hat3, hat4, hat5, hat6, hat7, hat8, powerupCan;
	/// <summary>
	/// gamesToUnlockPowerups is the power-up item's target in games played;
	/// gamesToSpawnPowerupFirst is the countdown value set once it unlocks.
	/// </summary>
	public int gamesToUnlockPowerups, gamesToSpawnPowerupFirst;
	/// <summary>
	/// Point targets per hat; a hat counts as unlocked when its stored points equal this value.
	/// </summary>
	public int hat1Value, hat2Value, hat3Value, hat4Value,
			   hat5Value, hat6Value, hat7Value, hat8Value;
	
	private Dictionary<GameObject, string > unlockablesNameDictionary;
	private Dictionary<GameObject, int > unlockablesValueDictionary;

	/// <summary>
	/// Fixed order, power-up first and then hats; updateCurrentUnlockable works through it front to
	/// back.
	/// </summary>
	private List<GameObject> unlockablesList;
	/// <summary>
	/// Not reassigned when nothing is locked, so it keeps its last value.
	/// </summary>
	public GameObject currentUnlockable;

	void Awake () {
		setupUnlockablesList();
		setupUnlockablesNameDictionary();
		setupUnlockablesValueDictionary();
	}

	void Start () {
		// With the flag set, only paired objects are hidden; no points are credited and the chest
		// is not updated.
		if(PlayerPrefs.GetInt("AllUnlockablesAreUnlocked", 0)==1){
			makeAllUnlcokablesVisible();			
			return;
		}

		// The whole pass is skipped while the interstitial reports showing.
		bool admobIsShowing = GameObject.Find("AdMob Camera").GetComponent<AdMobInterstitialPlugin>().isShowing;
		if(!admobIsShowing){
			updateCurrentUnlockable();
			// Records progress before this round's points are added.
			PlayerPrefs.SetFloat("DangerDragonPreviousProgressForCurrentUnlockable", 
				currentProgressForUnlockable(currentUnlockable));
			updatePointsEarnedForCurrentUnlockable();
			// Overwritten here with progress after the update.
			PlayerPrefs.SetFloat("DangerDragonPreviousProgressForCurrentUnlockable", 
				currentProgressForUnlockable(currentUnlockable));
			updateColorForAllUnlockables();

			TreasureChestManager chest = GameObject.Find("Treasure Chest").GetComponent<TreasureChestManager>();
			chest.updateWithProgress(progressForCurrentUnlockable());
			// currentUnlockable is not advanced after crediting, so an item completed in this pass
			// reads as unlocked here and triggers the unlock sound, grid bounce and event log.
			bool unlockableIsUnlocked = this.unlockableIsUnlocked(currentUnlockable);
			chest.setChestToOpen(unlockableIsUnlocked);

			if(unlockableIsUnlocked){
				SoundFXManager.playSound(SFXType.ItemUnlock);
				GameObject.Find("Unlockable Grid").GetComponent<UnlockableGrid>().bounceUnlockableOnNextShow(currentUnlockable);
				// Logs the item's dictionary name, such as "hat3".
				GameObject.Find("Facebook Manager").GetComponent<FacebookPlugin>().logItemUnlockedEvent(unlockablesNameDictionary[currentUnlockable]);
			}

			// This flag makes later Start calls take the early return.
			if(allItemsAreUnlocked()){
				PlayerPrefs.SetInt("AllUnlockablesAreUnlocked", 1);
			}
		}
	}
	
	/// <summary>
	/// Same sequence as Start, minus the interstitial check and the unlock event log.
	/// </summary>
	public void executeDelayedStart(){
		if(PlayerPrefs.GetInt("AllUnlockablesAreUnlocked", 0)==1){
			makeAllUnlcokablesVisible();
			return;
		}

		updateCurrentUnlockable();
		PlayerPrefs.SetFloat("DangerDragonPreviousProgressForCurrentUnlockable", 
			currentProgressForUnlockable(currentUnlockable));
		updatePointsEarnedForCurrentUnlockable();
		PlayerPrefs.SetFloat("DangerDragonPreviousProgressForCurrentUnlockable", 
			currentProgressForUnlockable(currentUnlockable));
		updateColorForAllUnlockables();

		TreasureChestManager chest = GameObject.Find("Treasure Chest").GetComponent<TreasureChestManager>();
		chest.updateWithProgress(progressForCurrentUnlockable());
		bool unlockableIsUnlocked = this.unlockableIsUnlocked(currentUnlockable);
		chest.setChestToOpen(unlockableIsUnlocked);

		if(unlockableIsUnlocked){
			SoundFXManager.playSound(SFXType.ItemUnlock);
			GameObject.Find("Unlockable Grid").GetComponent<UnlockableGrid>().bounceUnlockableOnNextShow(currentUnlockable);
		}

		if(allItemsAreUnlocked()){
			PlayerPrefs.SetInt("AllUnlockablesAreUnlocked", 1);
		}
	}

	private void setupUnlockablesList(){
		// powerupCan comes first, so it is worked on before any hat.
		unlockablesList = new List<GameObject>(){powerupCan, hat1, hat2, hat3, hat4, hat5, 
			hat6, hat7, hat8};
	}

	/// <summary>
	/// Names double as PlayerPrefs keys for points; Dictionary.Add throws if two fields hold the
	/// same object or one is unassigned.
	/// </summary>
	private void setupUnlockablesNameDictionary(){
		unlockablesNameDictionary = new Dictionary<GameObject, string>();
		unlockablesNameDictionary.Add(powerupCan, "powerupCan");
		unlockablesNameDictionary.Add(hat1, "hat1");
		unlockablesNameDictionary.Add(hat2, "hat2");
		unlockablesNameDictionary.Add(hat3, "hat3");
		unlockablesNameDictionary.Add(hat4, "hat4");
		unlockablesNameDictionary.Add(hat5, "hat5");
		unlockablesNameDictionary.Add(hat6, "hat6");
		unlockablesNameDictionary.Add(hat7, "hat7");
		unlockablesNameDictionary.Add(hat8, "hat8");
	}
	private void setupUnlockablesValueDictionary(){
		unlockablesValueDictionary = new Dictionary<GameObject, int>();
		unlockablesValueDictionary.Add(powerupCan, gamesToUnlockPowerups);
		unlockablesValueDictionary.Add(hat1, hat1Value);
		unlockablesValueDictionary.Add(hat2, hat2Value);
		unlockablesValueDictionary.Add(hat3, hat3Value);
		unlockablesValueDictionary.Add(hat4, hat4Value);
		unlockablesValueDictionary.Add(hat5, hat5Value);
		unlockablesValueDictionary.Add(hat6, hat6Value);
		unlockablesValueDictionary.Add(hat7, hat7Value);
		unlockablesValueDictionary.Add(hat8, hat8Value);
	}

	/// <summary>
	/// Unlocked items stay active and lose their paired object; locked items are themselves
	/// deactivated. Each item needs a PairedObject component.
	/// </summary>
	private void updateColorForAllUnlockables(){
		foreach(GameObject unlockable in unlockablesList){
			GameObject pairedObject = unlockable.GetComponent<PairedObject>().pariedObject;
			
			if(unlockableIsUnlocked(unlockable)){
				pairedObject.SetActive(false);
			}else{
				unlockable.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Leaves each item as is and deactivates only its paired object.
	/// </summary>
	private void makeAllUnlcokablesVisible(){
		foreach(GameObject unlockable in unlockablesList){
			GameObject pairedObject = unlockable.GetComponent<PairedObject>().pariedObject;
			pairedObject.SetActive(false);
		}
	}
	/// <summary>
	/// Picks the first locked item in list order; if none is locked, currentUnlockable is left
	/// unchanged.
	/// </summary>
	public void updateCurrentUnlockable(){
		foreach(GameObject unlockable in unlockablesList){
			if(!unlockableIsUnlocked(unlockable)){
				currentUnlockable = unlockable;
				return;
			}
		}
	}

	public void updatePreviousProgressForCurrentUnlockable(){
		PlayerPrefs.SetFloat("DangerDragonPreviousProgressForCurrentUnlockable", 
			currentProgressForUnlockable(currentUnlockable));
	}

	/// <summary>
	/// A null item counts as zero points, and a missing key also reads as 0.
	/// </summary>
	private int pointsEarnedForUnlockable(GameObject unlockable){
		if(unlockable==null){
			return 0;
		}
		string unlockableName = unlockablesNameDictionary[unlockable];
		return PlayerPrefs.GetInt(unlockableName, 0);
	}
	/// <summary>
	/// Float division: 30 points toward a target of 120 gives 0.25; null counts as complete (1).
	/// </summary>
	private float currentProgressForUnlockable(GameObject unlockable){
		if(unlockable==null){
			return 1;
		}
		return (float)pointsEarnedForUnlockable(unlockable) / 
				unlockablesValueDictionary[unlockable];
	}

	/// <summary>
	/// Exact equality, so this relies on stored points never passing the target; hat credit is
	/// capped with Mathf.Min below. Null counts as unlocked.
	/// </summary>
	public bool unlockableIsUnlocked(GameObject unlockable){
		if(unlockable==null){
			return true;
		}
		return pointsEarnedForUnlockable(unlockable) == 
				unlockablesValueDictionary[unlockable];
	}

	private void setPointsEarnedForUnlockable(GameObject unlockable, int pointsEarned){
		string unlockableName = unlockablesNameDictionary[unlockable];
		PlayerPrefs.SetInt(unlockableName, pointsEarned);
	}

	/// <summary>
	/// Zeroes every item's points and the stored previous progress.
	/// </summary>
	private void resetUnlockableProgressValues(){
		foreach(string unlockableName in unlockablesNameDictionary.Values){
			PlayerPrefs.SetInt(unlockableName, 0);
			PlayerPrefs.SetFloat("DangerDragonPreviousProgressForCurrentUnlockable", 0);
		}
	}

	private void printOutPointsEarnedForEachUnlockable(){
		foreach(string unlockableName in unlockablesNameDictionary.Values){
			Debug.Log(unlockableName+": "+PlayerPrefs.GetInt(unlockableName));
		}
	}

	/// <summary>
	/// For hats, the coin counter is read and reset to 0, then added to stored points and capped at
	/// the target. With 90 stored, 25 coins and a target of 100, it stores 100 and the extra 15 are
	/// dropped. When currentUnlockable is null, the coin counter is left as is.
	/// </summary>
	private void updatePointsEarnedForCurrentUnlockable(){
		if(currentUnlockable!=null && currentUnlockable != powerupCan){
			int coinsCollectedForUnlockable = PlayerPrefs.GetInt("DangerDragonCoinsCollected");
			PlayerPrefs.SetInt("DangerDragonCoinsCollected", 0);

			int pointsEarned = pointsEarnedForUnlockable(currentUnlockable);
			int maxPointsForUnlockable = unlockablesValueDictionary[currentUnlockable];
			int newPointsEarned = Mathf.Min(pointsEarned + coinsCollectedForUnlockable,
											maxPointsForUnlockable);
			setPointsEarnedForUnlockable(currentUnlockable, newPointsEarned);
		}

		// The power-up item tracks games played rather than coins.
		if(currentUnlockable==powerupCan){
			setPointsEarnedForUnlockable(currentUnlockable, (gamesPlayedSoFar()));

			if(powerupsAreUnlocked()){
				PlayerPrefs.SetInt("PowerupsAreUnlocked", 1);
			}

			if(powerupsAreUnlocked()){
				// With an unlock target of 5 and spawn-first 3, games played 5 through 7 reset the
				// countdown to 3; from 8 on it is left alone.
				if(gamesPlayedSoFar()<=(gamesToUnlockPowerups + gamesToSpawnPowerupFirst)-1){
					PlayerPrefs.SetInt("PowerupShouldSpawnFirstCountdown", gamesToSpawnPowerupFirst);
				}
			}



		}
	}

	private bool powerupsAreUnlocked(){
		return gamesPlayedSoFar() >= gamesToUnlockPowerups;
	}
	private int gamesPlayedSoFar(){
		return PlayerPrefs.GetInt("DangerDragonGamesPlayed", 0);
	}

	public float progressForCurrentUnlockable(){
		return (currentUnlockable == null) ? 1 : currentProgressForUnlockable(currentUnlockable);
	}

	/// <summary>
	/// Returns a copy with the power-up moved from index 0 to index 4: hat1 to hat4, power-up, hat5
	/// to hat8. The internal list is untouched.
	/// </summary>
	public List<GameObject> unlockableObjects(){
		List<GameObject> unlockableObjects = new List<GameObject>(unlockablesList);
		unlockableObjects.Remove(powerupCan);
		unlockableObjects.Insert(4, powerupCan);
		return unlockableObjects;
	}

	/// <summary>
	/// Stops at the first locked item.
	/// </summary>
	public bool allItemsAreUnlocked(){
		bool allItemsAreUnlocked = true;
		foreach(GameObject unlockable in unlockablesList){
			if(!unlockableIsUnlocked(unlockable)){
				allItemsAreUnlocked = false;
				break;
			}
		}
		return allItemsAreUnlocked;
	}
}
