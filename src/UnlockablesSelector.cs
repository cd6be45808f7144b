/*
 * Handles a tap on an unlockable item. When the grid is visible, it asks UnlockablesManager
 * whether this object is unlocked and plays the select or denied sound. For unlocked items it
 * passes this object's tag to the player's DragonHatManager.
 */
using UnityEngine;

public class UnlockablesSelector : MonoBehaviour {
	private UnlockableGrid unlockableGrid;
	private UnlockablesManager unlockablesManager;
	private DragonHatManager hatManager;

	private void Start(){
		unlockableGrid = GameObject.Find("Unlockable Grid").GetComponent<UnlockableGrid>();
		hatManager = GameObject.Find("Player").GetComponent<DragonHatManager>();
	}

	private void OnMouseUpAsButton(){
		if(!unlockableGrid.isHidden){
			bool isUnlocked = GameObject.Find("Unlockables Manager").GetComponent<UnlockablesManager>().unlockableIsUnlocked(gameObject);
			SFXType soundType = isUnlocked ? SFXType.ItemSelect : SFXType.AccessDenied;
			SoundFXManager.playSound(soundType, 0.8f);
			if(isUnlocked){
				hatManager.setHatWithTag(tag);
			}
		}
	}
}
