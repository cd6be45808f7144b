using UnityEngine;

/// <summary>
/// Owns Time.timeScale for a run: slow or fast motion for a number of real seconds, after which
/// time returns to standardTimeScale, and the pause.
/// </summary>
public class TimeManager : MonoBehaviour {

	public float standardTimeScale = 1.0f;

	private bool paused;
	private float restoreTime = -1.0f;

	void Update () {
		// Measured in real seconds, because scaled time crawls or stops while it is changed. A
		// pause holds the change until the next updateTimescale.
		if (!paused && restoreTime >= 0 && Time.realtimeSinceStartup >= restoreTime) {
			restoreTime = -1.0f;
			Time.timeScale = standardTimeScale;
		}
	}

	/// <summary>
	/// A later call replaces the pending return of an earlier one.
	/// </summary>
	public void updateTimescale(float scale, float duration) {
		Time.timeScale = scale;
		restoreTime = Time.realtimeSinceStartup + duration;
	}

	public void pause() {
		paused = true;
		Time.timeScale = 0.0f;
	}

	public void unpause(float scale, float duration) {
		paused = false;
		updateTimescale(scale, duration);
	}

	public bool isPaused() {
		return paused;
	}
}
