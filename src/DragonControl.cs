/*
 * Drives the player dragon's physics, flap input, death sequence and vertical parallax. Start
 * looks up scene objects by tag or name and caches their components. Update measures how far the
 * dragon moved vertically since the last frame and passes that change, scaled by verticalJuice, to
 * the parallax mover while the dragon stays above a floor. jump and homeScreenJump give an upward
 * impulse whose size depends on screen orientation and whose direction flips under inverted
 * gravity. explode, NoHealthExplode and killDragon share the isDying flag so the death sequence
 * runs once, and killDragon uses the managers found in Start.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class DragonControl : MonoBehaviour {
	
	
	/// <summary>
	/// Flap impulse strengths, picked by whether the screen is currently wider than it is tall.
	/// </summary>
	public float accelLandscape;
	public float accelPortrait;
	/// <summary>
	/// setUsesInvertedGravity may turn these negative; it keeps their magnitude and only changes
	/// the sign.
	/// </summary>
	public float landscapeGravityScale = 2.5f;
	public float portraitGravityScale = 3.0f;
	public float verticalJuice;
	public float downwardLimit;
	
	/// <summary>
	/// Height at the previous Update, used to find each frame's vertical movement.
	/// </summary>
	private float lastYPosition;
	/// <summary>
	/// Starting height, the reference point for the downwardLimit floor.
	/// </summary>
	private float initialYPosition;
	
	private ParallaxMove objectMoveScript;
	private GameObject fireworksEmitter;
	private GameObject healthExplodeEmitter;
	private TimeManager timeManagerScript;
	private GameController gameController;
	private Animator dragonAnimator;
	
	/// <summary>
	/// Set once by killDragon; after that, jump, explode and NoHealthExplode do nothing.
	/// </summary>
	public bool isDying;
	private bool usesInvertedGravity;
	
	private PowerupManager powerupManager;
	private GameOverTransitioner transitioner;
	private HazardSpawnManager spawnManager;
	private FacebookPlugin facebookPlugin;
	
	void Start () {
		initialYPosition = this.transform.position.y;
		lastYPosition = this.transform.position.y;
		
	
		GameObject parallaxFollowObject = GameObject.FindGameObjectWithTag ("ParallaxFollow");
		if (parallaxFollowObject != null) {
			objectMoveScript = parallaxFollowObject.GetComponent<ParallaxMove>();
		}
		fireworksEmitter = GameObject.FindWithTag ("DragonExplode");
		healthExplodeEmitter = GameObject.FindWithTag ("NoHealthExplode");
		
		//get animator
		dragonAnimator = this.GetComponent<Animator>();
		if (dragonAnimator == null)
		{
			Debug.Log("dragon animator not found in dragon control script.");
		}
		
		GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
		if (gameControllerObject != null)
		{
			gameController = gameControllerObject.GetComponent<GameController>();
			
			if (gameController == null)
			{
				Debug.Log("could not find the game controller in the dragon control script");
			}
			
			// The TimeManager is looked up on the same game object as the GameController.
			timeManagerScript = gameController.GetComponent<TimeManager>();
			if (timeManagerScript == null)
			{
				Debug.Log("could not find time manager script from the dragon controller script");
			}
		
		}
		
		facebookPlugin = GameObject.Find("Facebook Manager").GetComponent<FacebookPlugin>();
		
		getHazardSpawnManager();
		getTransitionerObject();
		getPowerupManager();
	}
	
	
	void Update () 
	{
		// The delta is taken before lastYPosition is overwritten; moving from 2.0 to 2.3 gives
		// 0.3, which is then multiplied by verticalJuice.
		float deltaY = this.transform.position.y - lastYPosition;
		lastYPosition = this.transform.position.y;
		if (objectMoveScript && shouldMoveParallaxVertically())
		{
			objectMoveScript.moveVertically (deltaY * verticalJuice);
		}
	}
	
	private void getHazardSpawnManager()
	{
		GameObject spawnManagerObject = GameObject.Find("HazardSpawnManager");
		if (spawnManagerObject != null)
		{
			spawnManager = spawnManagerObject.GetComponent<HazardSpawnManager>();
		}
	}
	
	private void getTransitionerObject()
	{
		GameObject transitionerObject = GameObject.Find("Game Over Transitioner");
		if (transitionerObject != null)
		{
			transitioner = transitionerObject.GetComponent<GameOverTransitioner>();
		}
	}
	
	private void getPowerupManager()
	{
		GameObject powerupManagerObject = GameObject.FindGameObjectWithTag("PowerupManager");
		if (powerupManagerObject != null)
		{
			powerupManager = powerupManagerObject.GetComponent<PowerupManager>();
			if (powerupManager == null)
			{
				Debug.Log("could not get powerup manager script from dragon control end script.");
			}
		}
	}
	
	private bool currentOrientationIsLandscape()
	{
		return Screen.width > Screen.height;        
	}
	
	private bool shouldMoveParallaxVertically()
	{
		// The floor lies downwardLimit times ten below the start; with a start of 0 and
		// downwardLimit 0.5, the parallax follows only while y is at least -5.
		return this.transform.position.y >= initialYPosition - downwardLimit * 10.0f;
	}
	
	private float accelForOrientation()
	{
		return currentOrientationIsLandscape() ? accelLandscape : accelPortrait;
	}
	
	private void resetRigidBody () 
	{
		// Switching to kinematic and back drops the body's current motion, so each flap impulse
		// starts from rest instead of adding to a fall.
		rigidbody2D.isKinematic = true;
		rigidbody2D.isKinematic = false;
	}
	
	private bool dragonHasPowerup(System.Type powerupType)
	{
		bool hasPowerup = false;
		
		if (powerupManager != null)
		{
			Powerup dragonPowerup = powerupManager.dragonPowerup();
			if (dragonPowerup != null)
			{
				// This is an exact type match, so a subclass of powerupType does not count.
				hasPowerup = dragonPowerup.GetType() == powerupType;
			}
		}
		
		return hasPowerup;
	}
	
	private void triggerSlowMoBeforeDeath(float slowMoTimescale, float slowMoDuration)
	{
		// The standard time scale is reset to 1 before the slow-motion scale is requested for the
		// given duration.
		timeManagerScript.standardTimeScale = 1.0f;
		timeManagerScript.updateTimescale(slowMoTimescale, slowMoDuration);
	}

	
	private void playFlapSound()
	{
		SFXType flapSoundType;
		
		// Integer Random.Range excludes its upper bound, so flapIndex runs from 0 to 5, one case
		// per flap sound.
		int flapIndex = UnityEngine.Random.Range(0, 6);
		switch (flapIndex)
		{
		case 0:
			flapSoundType = SFXType.WingFlap1;
			break;
			
		case 1:
			flapSoundType = SFXType.WingFlap2;
			break;
			
		case 2:
			flapSoundType = SFXType.WingFlap3;
			break;
			
		case 3:
			flapSoundType = SFXType.WingFlap4;
			break;
			
		case 4:
			flapSoundType = SFXType.WingFlap5;
			break;
		
		case 5:
			flapSoundType = SFXType.WingFlap6;
			break;
			
		default:
			flapSoundType = SFXType.WingFlap6;
			break;
		}
		
		SoundFXManager.playSound(flapSoundType, 0.5f, 0.0f);
	}
	
	private void playFlapAnimation()
	{
		string animationName = "Flap";
		if (dragonHasPowerup(typeof(InvincibilityPowerup)))
		{
			animationName = "FlapInvince";
		}
		
		// Layer -1 with normalized time 0 restarts the state from its first frame even while it is
		// already playing.
		dragonAnimator.Play(animationName, -1, 0.0f);
	}
	
	public void explode()
	{
		// The guard stops a second explosion or particle burst once death has begun.
		if (isDying == false) 
		{
			killDragon();
			
			if (fireworksEmitter) 
			{
				fireworksEmitter.transform.position = transform.position;
				fireworksEmitter.particleEmitter.Emit();
			}
		}
	}

	public void NoHealthExplode()
	{
		if (isDying == false) 
		{
			killDragon();
			
			if (healthExplodeEmitter) 
			{
				healthExplodeEmitter.transform.position = transform.position;
				healthExplodeEmitter.particleEmitter.Emit();
			}
		}
	}

	
	public void killDragon()
	{
		if (isDying == false)
		{
			isDying = true;
			
			// Time is forced back to normal speed so the one-second death animation and the
			// delayed Destroy run in real time, even if time had been slowed.
			Time.timeScale = 1.0f;
			
			SoundFXManager.playSound(SFXType.Death, 0.6f);
			if (SoundFXManager.soundFXOn())
			{
				// The phone vibrates only when sound effects are switched on.
				Handheld.Vibrate();
			}
			
			powerupManager.reset();
			gameController.prepareForRestart();
			spawnManager.stopSpawning();
			
			stopDragonMovement();
			
			// One duration is shared by the fall, the spin and Destroy, so the object is removed
			// as the animations finish.
			float animationDuration = 1.0f;
			animateDragonPositionOffscreenWithDuration(animationDuration);
			animateDragonDeathRotationWithDuration(animationDuration);
			
			// The transitioner reads this flag to restart the game.
			transitioner.shouldRestart = true;
			
			facebookPlugin.logEventWithType(FBEventType.DragonDeath);
			
			Destroy(gameObject, animationDuration);
		}
	}
	
	IEnumerator showAdsAfterDuration(float duration)
	{
		yield return new WaitForSeconds(duration);
		
		AdMobBannerPlugin adBanner = GameObject.Find("AdMob Camera").GetComponent<AdMobBannerPlugin>();
		adBanner.showBanner();
	}
	
	private void stopDragonMovement()
	{
		// A kinematic body ignores gravity, so the position tween alone moves the dragon.
		gameObject.rigidbody2D.isKinematic = true;
		dragonAnimator.enabled = false;
	}
	
	private void animateDragonPositionOffscreenWithDuration(float duration)
	{
		// The x position is kept and the dragon drops to a fixed world height of -6.
		Vector3 destination = new Vector3(transform.position.x, -6.0f, 0.0f);
		Juicebox.juice.TweenPosition(gameObject, destination, duration, JuiceboxTween.overshootIn);
	}
	
	private void animateDragonDeathRotationWithDuration(float duration)
	{
		TransformAnimator animator = new TransformAnimator();
		animator.ease = Ease.EaseOutBack;
		// 540 degrees is one and a half turns about z.
		animator.animateGameObjectRotation(gameObject, new Vector3(0.0f, 0.0f, 540.0f), duration);
	}
	
	public void jump()
	{
		if (isDying == false) 
		{      
			playFlapSound();
			
			resetRigidBody();
	        
			// The sign flips the impulse so each flap pushes against whichever way gravity pulls.
			int sign = usesInvertedGravity ? -1 : 1;
		    rigidbody2D.AddForce (Vector2.up * accelForOrientation() * sign, ForceMode2D.Impulse);
		    playFlapAnimation();
		}
	}
	
	/// <summary>
	/// Unlike jump, this skips the isDying check and the sound, and plays the SlowFlap state
	/// without restarting it.
	/// </summary>
	public void homeScreenJump()
	{
		resetRigidBody();
        
		int sign = usesInvertedGravity ? -1 : 1;
	    rigidbody2D.AddForce (Vector2.up * accelForOrientation() * sign, ForceMode2D.Impulse);
	    dragonAnimator.Play ("SlowFlap");
	}
	
	public void updateGravityScaleForOrientation()
	{
		if (gameObject != null)
		{
			gameObject.rigidbody2D.gravityScale = currentOrientationIsLandscape() ? landscapeGravityScale : portraitGravityScale;
		}
	}

	
	public void setUsesInvertedGravity(bool inverted)
	{
		usesInvertedGravity = inverted;
		
		// Taking Abs before negating makes repeated calls stable: 2.5 becomes -2.5 when inverted,
		// stays -2.5 if inverted again, and returns to 2.5 with false.
		landscapeGravityScale = inverted ? Mathf.Abs(landscapeGravityScale) * -1.0f : Mathf.Abs(landscapeGravityScale);
		portraitGravityScale = inverted ? Mathf.Abs(portraitGravityScale) * -1.0f : Mathf.Abs(portraitGravityScale);
		
		updateGravityScaleForOrientation();
	}
}
