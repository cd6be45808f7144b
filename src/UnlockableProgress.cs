/*
 * Draws progress by shrinking a mask's x scale to 1 minus progress. For example, progress 0.25
 * gives an x scale of 0.75. Each animated value is saved in PlayerPrefs, and Start restores it.
 */
using UnityEngine;

public class UnlockableProgress : MonoBehaviour {
	

	void Start() {
		updateScaleForPreviousProgress();
	}

	private void updateScaleForPreviousProgress() {
		Vector3 previousScale = new Vector3(1.0f - PlayerPrefs.GetFloat("DangerDragonPreviousProgressForCurrentUnlockable", 0.0f),1.0f);
		transform.localScale = previousScale;
	}

    public void animateProgress(float progress, float duration) {
		// The two-argument Vector3 sets z to 0. The saved value changes immediately, not when the
		// tween ends.
		Vector3 scale = new Vector3(1.0f - progress, 1.0f);
        Juicebox.juice.TweenScale(gameObject, scale, duration, JuiceboxTween.quadraticOut);
		PlayerPrefs.SetFloat("DangerDragonPreviousProgressForCurrentUnlockable", progress);
	}
	
    /// <summary>
    /// This restores full scale but leaves the saved progress unchanged.
    /// </summary>
    public void resetProgress() {
		Vector3 scale = new Vector3(1.0f, 1.0f);
		transform.localScale = scale;
	}
}
