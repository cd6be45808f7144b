/*
 * Keeps one persistent sound manager and stores the music and sound-effect switches in
 * PlayerPrefs. Awake destroys any later duplicate, reapplies both stored switches and survives
 * scene loads. The static methods can be called without an instance: they read or write the flags,
 * control the "GameMusic" audio source, and map each effect type to a clip name played through
 * Juicebox.
 */
using UnityEngine;

public class SoundFXManager : MonoBehaviour
{

		private static SoundFXManager instance;
		private static string dangerDragonSoundFXFlag = "DangerDragonSoundFXFlag";
		private static string dangerDragonMusicFlag = "DangerDragonMusicFlag";
	
	public static SoundFXManager manager {
			get {
					return SoundFXManager.instance;
			}
	}

		void Awake ()
		{
				// A second copy, such as one from reloading a scene, destroys itself and keeps the
				// first.
				if (instance != null && instance != this) {
						Destroy(gameObject);
						return;
				} else {
						instance = this;
				}

			// Rewrites the saved flag and applies its music volume, so the setting holds from the
			// start.
			setMusicOn (musicOn ());
			setSoundFXOn (soundFXOn ());

				DontDestroyOnLoad (gameObject);
		}

	/// <summary>
	/// Lets other code read the sound-effect key directly from PlayerPrefs.
	/// </summary>
	public static string soundFXFlagKey() {
		return dangerDragonSoundFXFlag;
	}

	public static bool soundFXOn()
	{
		// A missing key defaults to 1, so sound is on for a new install.
		int soundFXOnFlag = PlayerPrefs.GetInt (dangerDragonSoundFXFlag, 1);

		if (soundFXOnFlag == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static bool musicOn() {
		int musicOnFlag = PlayerPrefs.GetInt (dangerDragonMusicFlag, 1);
		
		if (musicOnFlag == 1) {
			return true;
		} else {
			return false;
		}
	}

	static public void setSoundFXOn(bool soundFXOn) {
		int soundFXOnFlag = soundFXOn ? 1 : 0;

		PlayerPrefs.SetInt(dangerDragonSoundFXFlag, soundFXOnFlag);
	}

	static public void setMusicOn(bool musicOn) {
		int musicOnFlag = musicOn ? 1 : 0;

		PlayerPrefs.SetInt (dangerDragonMusicFlag, musicOnFlag);

		// Music is never stopped here; turning it off sets the volume to 0, and turning it on sets
		// 0.6.
		float volume = musicOn ? 0.6f : 0.0f;

		// Found by name on every call, so a "GameMusic" object must be in the scene.
		GameObject.Find ("GameMusic").GetComponent<AudioSource>().volume = volume;
	}

	static public void pauseMusic()
	{
		GameObject.Find ("GameMusic").GetComponent<AudioSource> ().Pause ();
	}

	static public void resumeMusic()
	{
		GameObject.Find ("GameMusic").GetComponent<AudioSource> ().Play ();
	}

	static public void playSound(SFXType soundFXType, float volume)
	{
		// The shorter overloads pass volume 1.0 and duration 0.
		SoundFXManager.playSound (soundFXType, volume, 0f);
	}

	static public void playSound(SFXType soundFXType)
	{
		SoundFXManager.playSound (soundFXType, 1.0f, 0f);
	}

	static public void playSound(SFXType soundFXType, float volume, float duration)
	{
		// When sound effects are off nothing plays, whatever the type.
		if (soundFXOn ()) {

			string soundName = string.Empty;

			switch (soundFXType) {

				case SFXType.AccessDenied:
						soundName = "AccessDenied.V2";
						break;
				case SFXType.Coin:
						soundName = "Coin1";
						break;
				case SFXType.Death:
						soundName = "Death.V2";
						break;
				case SFXType.StartGame:
						soundName = "GameStart1";
						break;
				case SFXType.HealthWarning:
						soundName = "HealthWarning1";
						break;
				case SFXType.HealthWarningRush:
						soundName = "HealthWarningRush1";
						break;
				case SFXType.PlayPause:
						soundName = "PausePlay1";
						break;
				case SFXType.PowerDown:
						soundName = "PowerDown1";
						break;
				case SFXType.PowerUp:
						soundName = "PowerUp1";
						break;
				case SFXType.PowerWarning:
						soundName = "PowerWarning1";
						break;
				case SFXType.WallBounce:
						soundName = "WallBounce1";
						break;
				case SFXType.WingFlap1:
						soundName = "WingFlap1.1.V2";
						break;
				case SFXType.WingFlap2:
						soundName = "WingFlap1.2.V2";
						break;
				case SFXType.WingFlap3:
						soundName = "WingFlap2.1.V2";
						break;
				case SFXType.WingFlap4:
						soundName = "WingFlap2.2.V2";
						break;
				case SFXType.WingFlap5:
						soundName = "WingFlap3.1.V2";
						break;
				case SFXType.WingFlap6:
						soundName = "WingFlap3.2.V2";
						break;
				case SFXType.CoinMultiplierEx2:
						soundName = "X2.1";
						break;
				case SFXType.CoinMultiplierEx4:
						soundName = "X4.1";
						break;
				case SFXType.HighScore:
						soundName = "HighScore.V1";
						break;
				case SFXType.DragonBounce:
						soundName = "DragonBounce.V1";
						break;
				case SFXType.ItemUnlock:
						soundName = "ItemUnlock.V1";
						break;
				case SFXType.ItemSelect:
						soundName = "ItemSelect.V1";
						break;
				case SFXType.ChestOpen:
						soundName = "ChestOpen.V2";
						break;
				case SFXType.ChestClose:
						soundName = "ChestClose.V2";
						break;
			}

			// Juicebox takes duration before volume, the opposite of this method's order.
			Juicebox.juice.PlaySound(soundName, duration, volume);
		}
	}
}
