/*
 * Plays one of two looping alert clips on a single AudioSource. Starting the mega alert replaces a
 * normal alert, and no alert can start while paused.
 */
using UnityEngine;
using AssemblyCSharp;

public class AlertSFXManager : MonoBehaviour
{
	public AudioClip alertClip;
	public AudioClip megaAlertClip;
	private bool playingAlert;
	private bool playingMegaAlert;
	private bool shouldContinueAlert;
	private bool shouldContinueMegaAlert;
	private bool paused;

	void Awake()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = alertClip;
		source.loop = true;
		source.playOnAwake = false;
	}

	public void startPlayingAlert()
	{
		if(!playingAlert && alertClip != null && SoundFXManager.soundFXOn() && !paused) {
			playingAlert = true;
			playingMegaAlert = false;
			AudioSource source = GetComponent<AudioSource>();
			source.clip = alertClip;
			source.Play ();
		}
	}

	public void startPlayingMegaAlert()
	{
		// Starting the mega alert clears playingAlert, so a later startPlayingAlert call can
		// switch the source back to the normal clip.
		if(!playingMegaAlert && megaAlertClip != null && SoundFXManager.soundFXOn() && !paused) {
			playingMegaAlert = true;
			playingAlert = false;
			AudioSource source = GetComponent<AudioSource>();
			source.Stop ();
			source.clip = megaAlertClip;
			source.Play ();
		}
	}

	public void stopPlayingAlert()
	{
		if(playingAlert || playingMegaAlert) {
			playingAlert = false;
			playingMegaAlert = false;
			GetComponent<AudioSource>().Stop ();
		}
	}

	public void pauseAlert()
	{
		paused = true;
		stopPlayingAlert();
	}

	/// <summary>
	/// Only lifts the pause; it does not restart an alert that pauseAlert stopped.
	/// </summary>
	public void continueAlert()
	{
		paused = false;
	}

}
