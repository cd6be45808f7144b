using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes the health bar between its own colour and alertColor while health is low, faster with
/// useMegaAlert. A paused animator ignores starts until continueAnimation.
/// </summary>
public class HealthbarAlertAnimator : MonoBehaviour {

	public bool useMegaAlert;
	public Color alertColor = Color.red;
	public float alertInterval = 0.25f;
	public float megaAlertInterval = 0.1f;

	private bool animating;
	private bool paused;
	private Color originalColor;
	private SpriteRenderer barRenderer;

	void Awake () {
		barRenderer = GetComponent<SpriteRenderer>();
		originalColor = barRenderer.color;
	}

	/// <summary>
	/// Called every physics step while health is low, so a running flash is left alone.
	/// </summary>
	public void startAnimating() {
		if (!animating && !paused) {
			animating = true;
			StartCoroutine(flash());
		}
	}

	public void stopAnimating() {
		animating = false;
		StopAllCoroutines();
		barRenderer.color = originalColor;
	}

	public void pauseAnimation() {
		stopAnimating();
		paused = true;
	}

	public void continueAnimation() {
		paused = false;
	}

	private IEnumerator flash() {
		bool showAlert = false;
		while (animating) {
			showAlert = !showAlert;
			barRenderer.color = showAlert ? alertColor : originalColor;
			yield return new WaitForSeconds(useMegaAlert ? megaAlertInterval : alertInterval);
		}
	}
}
