using UnityEngine;

/// <summary>
/// Chest button that opens and closes the unlockables grid and hides the logo while the grid is
/// open.
/// </summary>
public class ToggleUnlockablesVisibility : MonoBehaviour {

	public GameObject unlockableGrid;
	public GameObject logo;

	// Use this for initialization
	void Start () {
		// The grid starts closed, so the first tap opens it.
		unlockableGrid.GetComponent<UnlockableGrid>().hide();
	}
	
	void OnMouseUpAsButton () {

		// Read before toggling, to choose between show and hide.
		bool isHidden = unlockableGrid.GetComponent<UnlockableGrid>().isHidden;

		bool showOrHideSucceeded = false;

		if(isHidden == true) {
			showOrHideSucceeded = unlockableGrid.GetComponent<UnlockableGrid>().show();
			
			if(showOrHideSucceeded == true) {
				SoundFXManager.playSound(SFXType.ChestOpen, 0.5f);
			}

		} else {
			showOrHideSucceeded = unlockableGrid.GetComponent<UnlockableGrid>().hide();
			
			if(showOrHideSucceeded == true) {
				SoundFXManager.playSound(SFXType.ChestClose, 0.5f);
			}
		}

		// Read after toggling, so a refused show or hide leaves the logo as the grid is.
		bool showLogo = unlockableGrid.GetComponent<UnlockableGrid>().isHidden;
		// hide the logo if the unlockables are showing
		logo.GetComponent<SpriteRenderer>().enabled = showLogo; 
	}
}
