/*
 * Provides one-call game-feel effects (tweens, time freezes, shakes, fades, particles, attached
 * objects and sounds) through a scene singleton that Awake publishes in the static field juice.
 * Almost every effect instantiates or reuses a GameObject and adds a fresh JuiceboxHelper
 * component to it, then hands the timed work to that helper. Only the time-scale effects run here,
 * as coroutines on this component. Prefabs, particles and sounds are loaded by name from the
 * Resources folders Juicebox/Objects, Juicebox/Particles and Juicebox/Sounds. The overloads fill
 * in defaults and forward to the longest overload of the same name.
 */
using UnityEngine;
using System.Collections;

public class Juicebox: MonoBehaviour {
    /// <summary>
    /// Static handle set in Awake, so callers must not use it before this component has awoken, and
    /// a second Juicebox in the scene replaces the first.
    /// </summary>
    public static Juicebox juice;
    /// <summary>
    /// Tween curve used by the Tween overloads that take no tween argument; Awake sets it to
    /// linear, and changing it afterwards affects later calls only.
    /// </summary>
    public static JuiceboxTween DefaultTween;
    /// <summary>
    /// Prefab instantiated by every PlaySound, PlaySoundAt, FadeInSound and FadeOutSound(string)
    /// call; it must already carry an AudioSource and a JuiceboxHelper, since those methods use
    /// GetComponent instead of adding them.
    /// </summary>
    public GameObject SoundPlayer;

    void Awake() {
        juice = this;
        DefaultTween = JuiceboxTween.linear;
    }

    /// <summary>
    /// Defaults to a one-second tween with DefaultTween, ending at the target.
    /// </summary>
    public void TweenScale(GameObject obj, Vector3 target) {
        TweenScale(obj, target, 1, DefaultTween, false);
    }

    public void TweenScale(GameObject obj, Vector3 target, float duration) {
        TweenScale(obj, target, duration, DefaultTween, false);
    }

    public void TweenScale(GameObject obj, Vector3 target, float duration, JuiceboxTween tween) {
        TweenScale(obj, target, duration, tween, false);
    }

    /// <summary>
    /// A zero or negative duration snaps to the target instead of adding a helper, but with
    /// returnToOrigin set it changes nothing, because the object would end where it started. Each
    /// positive-duration call adds its own helper, so several tweens can run on one object at once.
    /// </summary>
    public void TweenScale(GameObject obj, Vector3 target, float duration, JuiceboxTween tween, bool returnToOrigin) {
        if (duration <= 0) {
            if (!returnToOrigin) {
                obj.transform.localScale = target;
            }
            return;
        }
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.TweenScale(target, tween, duration, returnToOrigin);
    }

    public void TweenPosition(GameObject obj, Vector3 target) {
		TweenPosition(obj, target, 1, DefaultTween, false);
	}
		
	public void TweenPosition(GameObject obj, Vector3 target, float duration) {
		TweenPosition(obj, target, duration, DefaultTween, false);
	}
		
	public void TweenPosition(GameObject obj, Vector3 target, float duration, JuiceboxTween tween) {
		TweenPosition(obj, target, duration, tween, false);
	}
		
	/// <summary>
	/// Same snap rule as TweenScale, applied to the world position rather than the local scale.
	/// </summary>
	public void TweenPosition(GameObject obj, Vector3 target, float duration, JuiceboxTween tween, bool returnToOrigin) {
        if (duration <= 0) {
            if (!returnToOrigin) {
                obj.transform.position = target;
            }
            return;
        }
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.TweenPosition(target, tween, duration, returnToOrigin);
	}

    public void TweenColor(GameObject obj, Color32 target) {
        TweenColor(obj, target, 1, DefaultTween, false);
    }

    public void TweenColor(GameObject obj, Color32 target, float duration) {
        TweenColor(obj, target, duration, DefaultTween, false);
    }

    public void TweenColor(GameObject obj, Color32 target, float duration, JuiceboxTween tween) {
        TweenColor(obj, target, duration, tween, false);
    }

    /// <summary>
    /// The snap path assigns the Color32 directly and relies on its implicit conversion to Color.
    /// </summary>
    public void TweenColor(GameObject obj, Color32 target, float duration, JuiceboxTween tween, bool returnToOrigin) {
        if (duration <= 0) {
            if (!returnToOrigin) {
                obj.renderer.material.color = target;
            }
            return;
        }
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        // Converts the 0–255 channels to the 0–1 floats the helper works with; for example r = 255
        // becomes 1 and r = 51 becomes 0.2.
        helper.TweenColor(new Vector4(target.r / 255f, target.g / 255f, target.b / 255f, target.a / 255f), tween, duration, returnToOrigin);
    }
	
    /// <summary>
    /// Stops scaled time and restores it after 0.1 seconds of real time.
    /// </summary>
    public void FreezeGame() {
        Time.timeScale = 0;
        StartCoroutine(UnfreezeGame(.1f));
    }
    public void FreezeGame(float duration) {
        Time.timeScale = 0;
        StartCoroutine(UnfreezeGame(duration));
    }

    /// <summary>
    /// For example, speed 0.5 with duration 2 plays at half speed for two real seconds and then
    /// returns to normal speed.
    /// </summary>
    public void ChangeGameSpeed(float speed, float duration) {
        Time.timeScale = speed;
        StartCoroutine(UnfreezeGame(duration));
    }

    /// <summary>
    /// Measures real time, because scaled time stands still while timeScale is 0. Yielding once per
    /// frame keeps the coroutine polling even while the game is frozen. It always restores the
    /// scale to 1, not to the value before the call, so the first of several overlapping freezes to
    /// finish ends all of them.
    /// </summary>
    IEnumerator UnfreezeGame(float duration) {
        float endTime = Time.realtimeSinceStartup + duration;

        while (Time.realtimeSinceStartup < endTime) {
            yield return 0;
        }

        Time.timeScale = 1;
    }

	public void FadeOut(GameObject obj) {
        FadeOut(obj, 1, JuiceboxTween.linear, 0f);
	}
	public void FadeOut(GameObject obj, float duration) {
		FadeOut(obj, duration, JuiceboxTween.linear, 0f);
	}
	public void FadeOut(GameObject obj, float duration, JuiceboxTween tween) {
		FadeOut(obj, duration, tween, 0f);
	}
	/// <summary>
	/// Changes only alpha and keeps the current RGB; target is an alpha in the 0–1 range. Only a
	/// duration of exactly zero snaps; any other value goes to the helper.
	/// </summary>
	public void FadeOut(GameObject obj, float duration, JuiceboxTween tween, float target) {
        if (duration == 0) {
            obj.renderer.material.color = new Color(obj.renderer.material.color.r, obj.renderer.material.color.g, obj.renderer.material.color.b, target);
            return;
        }
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.TweenColor(new Vector4(obj.renderer.material.color.r, obj.renderer.material.color.g, obj.renderer.material.color.b, target), tween, duration, false);
	}
	public void FadeIn(GameObject obj) {
        FadeIn(obj, 1, JuiceboxTween.linear, 1f);
	}
	public void FadeIn(GameObject obj, float duration) {
        FadeIn(obj, duration, JuiceboxTween.linear, 1f);
	}
	public void FadeIn(GameObject obj, float duration, JuiceboxTween tween) {
        FadeIn(obj, duration, tween, 1f);
	}
	/// <summary>
	/// Identical to FadeOut except for the default target of 1, so either method can move alpha in
	/// either direction when target is given.
	/// </summary>
	public void FadeIn(GameObject obj, float duration, JuiceboxTween tween, float target) {
        if (duration == 0) {
            obj.renderer.material.color = new Color(obj.renderer.material.color.r, obj.renderer.material.color.g, obj.renderer.material.color.b, target);
            return;
        }
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.TweenColor(new Vector4(obj.renderer.material.color.r, obj.renderer.material.color.g, obj.renderer.material.color.b, target), tween, duration, false);
	}

	public void ShakeScreen() {
		ShakeScreen(1, 1, new Vector3(1, 0, 0));
	}
	public void ShakeScreen(float speed) {
		ShakeScreen(speed, 1f, new Vector3(1, 0, 0));
	}
	public void ShakeScreen(float speed, float decay) {
		ShakeScreen(speed, decay, new Vector3(1, 0, 0));
	}
	/// <summary>
	/// Adds the helper to the main camera's GameObject, so a scene without a Camera.main fails
	/// here. The default direction in the shorter overloads is the x axis.
	/// </summary>
	public void ShakeScreen(float speed, float decay, Vector3 direction) {
        JuiceboxHelper helper = Camera.main.gameObject.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
		helper.Shake(speed, decay, direction);
	}
    public void ShakeObject(GameObject obj) {
        ShakeObject(obj, 1, 1, new Vector3(1, 0, 0));
    }
    public void ShakeObject(GameObject obj, float speed) {
        ShakeObject(obj, speed, 1f, new Vector3(1, 0, 0));
    }
    public void ShakeObject(GameObject obj, float speed, float decay) {
        ShakeObject(obj, speed, decay, new Vector3(1, 0, 0));
    }
    /// <summary>
    /// Same as ShakeScreen, but the helper goes on the given object.
    /// </summary>
    public void ShakeObject(GameObject obj, float speed, float decay, Vector3 direction) {
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.Shake(speed, decay, direction);
    }

    public GameObject AttachObject(GameObject attachTo, GameObject attachedObject) {
        return AttachObject(attachTo, attachedObject, 0);
    }
    public GameObject AttachObject(GameObject attachTo, string resourceName) {
        // A missing resource gives a null prefab, which the four-argument overload reports and
        // returns null for.
        return AttachObject(attachTo, (GameObject)Resources.Load("Juicebox/Objects/" + resourceName), 0);
    }
    public GameObject AttachObject(GameObject attachTo, string resourceName, float duration) {
        return AttachObject(attachTo, (GameObject)Resources.Load("Juicebox/Objects/" + resourceName), duration);
    }
	public GameObject AttachObject(GameObject attachTo, GameObject attachedObject, float duration) {
        if (attachedObject == null) {
			Debug.LogError("Juicebox: AttachObject: Cannot find the object to attach.");
			return null;	
		}
		
		// Spawning at the parent's position and rotation before parenting leaves the instance at
		// zero local offset and rotation.
		GameObject tempObj = (GameObject)Instantiate(attachedObject, attachTo.transform.position, attachTo.transform.rotation);
		tempObj.transform.parent = attachTo.transform;
        JuiceboxHelper helper = tempObj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        // The duration, 0 when the shorter overloads are used, is passed through unchanged; how
        // zero is treated is up to TimeoutObject.
        helper.TimeoutObject(duration);
        return tempObj;
	}
    
    /// <summary>
    /// Without a duration, the helper is called with the flag false and a duration of 0; the
    /// duration overload passes true and the given value.
    /// </summary>
    public void EmitParticles(Vector3 position, Quaternion rotation, GameObject particlesPrefab) {
        if (particlesPrefab == null) {
            Debug.LogError("Juicebox: EmitParticles: Cannot find the particles prefab.");
            return;
        }
        GameObject tempObj = (GameObject)Instantiate(particlesPrefab, position, rotation);
        ParticleSystem temp = tempObj.GetComponent<ParticleSystem>();
        // The instance has already been created, so it is destroyed before returning to avoid
        // leaving a stray object in the scene.
        if (temp == null) {
            Debug.LogError("Juicebox: EmitParticles: " + tempObj.name + " does not have a ParticleSystem attached!");
            Destroy(tempObj);
            return;
        }
        JuiceboxHelper helper = tempObj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.EmitParticles(false, 0);
    }

    public void EmitParticles(Vector3 position, Quaternion rotation, string resourceName) {
        EmitParticles(position, rotation, (GameObject)Resources.Load("Juicebox/Particles/" + resourceName));
    }

    public void EmitParticles(Vector3 position, Quaternion rotation, GameObject particlesPrefab, float duration) {
        if (particlesPrefab == null) {
            Debug.LogError("Juicebox: EmitParticles: Cannot find the particles prefab.");
            return;
        }
        GameObject tempObj = (GameObject)Instantiate(particlesPrefab, position, rotation);
        ParticleSystem temp = tempObj.GetComponent<ParticleSystem>();
        if (temp == null) {
            Debug.LogError("Juicebox: EmitParticles: " + tempObj.name + " does not have a ParticleSystem attached!");
            Destroy(tempObj);
            return;
        }
        JuiceboxHelper helper = tempObj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.EmitParticles(true, duration);
    }

    public void EmitParticles(Vector3 position, Quaternion rotation, string resourceName, float duration) {
        EmitParticles(position, rotation, (GameObject)Resources.Load("Juicebox/Particles/" + resourceName), duration);
    }

    public GameObject AttachParticles(GameObject attachTo, string resourceName) {
        return AttachParticles(attachTo, (GameObject)Resources.Load("Juicebox/Particles/" + resourceName), 0);
    }

    public GameObject AttachParticles(GameObject attachTo, string resourceName, float duration) {
        return AttachParticles(attachTo, (GameObject)Resources.Load("Juicebox/Particles/" + resourceName), duration);
    }

    public GameObject AttachParticles(GameObject attachTo, GameObject particlesPrefab) {
        return AttachParticles(attachTo, particlesPrefab, 0);
    }

    /// <summary>
    /// Works like EmitParticles with a duration, but parents the instance to attachTo so it follows
    /// that object, and returns it so the caller can remove it later.
    /// </summary>
    public GameObject AttachParticles(GameObject attachTo, GameObject particlesPrefab, float duration) {
        if (particlesPrefab == null) {
            Debug.LogError("Juicebox: AttachParticles: Cannot find the particles prefab.");
            return null;
        }
        GameObject tempObj = (GameObject)Instantiate(particlesPrefab, attachTo.transform.position, attachTo.transform.rotation);
        tempObj.transform.parent = attachTo.transform;
        ParticleSystem temp = tempObj.GetComponent<ParticleSystem>();
        if (temp == null) {
            Debug.LogError("Juicebox: EmitParticles: " + tempObj.name + " does not have a ParticleSystem attached!");
            Destroy(tempObj);
            return null;
        }
        JuiceboxHelper helper = tempObj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.EmitParticles(true, duration);
        return tempObj;
    }

    /// <summary>
    /// Matches the "(Clone)" suffix Unity adds to instantiated objects, so name is the prefab or
    /// resource name that was attached. Only direct children that carry a JuiceboxHelper are
    /// removed, which covers objects from AttachParticles and AttachObject. Destroy is deferred to
    /// the end of the frame, so removing children while enumerating the transform is fine.
    /// </summary>
    public void DetachParticles(GameObject obj, string name) {
        foreach (Transform gObj in obj.transform) {
            if (gObj.GetComponent<JuiceboxHelper>() != null && gObj.gameObject.name == name + "(Clone)") {
                Destroy(gObj.gameObject);
            }
        }
    }

    public void PlaySound(string sound) {
        PlaySound(sound, 0, 1, 1);
    }
    public void PlaySound(string sound, float duration) {
        PlaySound(sound, duration, 1, 1);
    }
    public void PlaySound(string sound, float duration, float volume) {
        PlaySound(sound, duration, volume, 1);
    }
    /// <summary>
    /// Plays at the main camera's position. A duration of zero or less plays the clip once and
    /// times the object out after the clip's length. A positive duration loops the clip and times
    /// it out after that many seconds instead, so a 0.5-second clip with duration 2 loops about
    /// four times.
    /// </summary>
    public void PlaySound(string sound, float duration, float volume, float pitch) {
        GameObject tempObj = (GameObject)Instantiate(SoundPlayer, Camera.main.transform.position, Quaternion.identity);
        AudioSource tempSource = tempObj.GetComponent<AudioSource>();
        tempSource.clip = (AudioClip)Resources.Load("Juicebox/Sounds/" + sound);
        if (tempSource.clip == null) {
            Debug.LogError("Juicebox: FadeInSound: Cannot find sound named " + sound);
            Destroy(tempObj);
            return;
        }
        tempSource.pitch = pitch;
        tempSource.volume = volume;
        tempSource.Play();
        if (duration <= 0) {
            tempObj.GetComponent<JuiceboxHelper>().TimeoutObject(tempSource.clip.length);
        } else {
            tempSource.loop = true;
            tempObj.GetComponent<JuiceboxHelper>().TimeoutObject(duration);
        }
    }

    public void PlaySoundAt(string sound, Vector3 position) {
        PlaySoundAt(sound, position, 0, 1, 1);
    }
    public void PlaySoundAt(string sound, Vector3 position, float duration) {
        PlaySoundAt(sound, position, duration, 1, 1);
    }
    public void PlaySoundAt(string sound, Vector3 position, float duration, float volume) {
        PlaySoundAt(sound, position, duration, volume, 1);
    }
    /// <summary>
    /// Same as PlaySound, but the player is placed at position instead of at the camera.
    /// </summary>
    public void PlaySoundAt(string sound, Vector3 position, float duration, float volume, float pitch) {
        GameObject tempObj = (GameObject)Instantiate(SoundPlayer, position, Quaternion.identity);
        AudioSource tempSource = tempObj.GetComponent<AudioSource>();
        tempSource.clip = (AudioClip)Resources.Load("Juicebox/Sounds/" + sound);
        if (tempSource.clip == null) {
            Debug.LogError("Juicebox: FadeInSound: Cannot find sound named " + sound);
            Destroy(tempObj);
            return;
        }
        tempSource.pitch = pitch;
        tempSource.volume = volume;
        tempSource.Play();
        if (duration <= 0) {
            tempObj.GetComponent<JuiceboxHelper>().TimeoutObject(tempSource.clip.length);
        } else {
            tempSource.loop = true;
            tempObj.GetComponent<JuiceboxHelper>().TimeoutObject(duration);
        }
    }

    public GameObject FadeInSound(string sound) {
        return FadeInSound(sound, 3, 0, 1, 1);
    }
    public GameObject FadeInSound(string sound, float fadeInDuration) {
        return FadeInSound(sound, fadeInDuration, 0, 1, 1);
    }
    public GameObject FadeInSound(string sound, float fadeInDuration, float totalDuration) {
        return FadeInSound(sound, fadeInDuration, totalDuration, 1, 1);
    }
    public GameObject FadeInSound(string sound, float fadeInDuration, float totalDuration, float volume) {
        return FadeInSound(sound, fadeInDuration, totalDuration, volume, 1);
    }
    /// <summary>
    /// Starts the source at volume 0 so that the helper's FadeInSound ramps it up to volume over
    /// fadeInDuration. totalDuration follows PlaySound's duration rule. The player object is
    /// returned so the caller can later pass it to FadeOutSound(GameObject); null means the clip
    /// was not found.
    /// </summary>
    public GameObject FadeInSound(string sound, float fadeInDuration, float totalDuration, float volume, float pitch) {
        GameObject tempObj = (GameObject)Instantiate(SoundPlayer, Camera.main.transform.position, Quaternion.identity);
        AudioSource tempSource = tempObj.GetComponent<AudioSource>();
        tempSource.clip = (AudioClip)Resources.Load("Juicebox/Sounds/" + sound);
        if (tempSource.clip == null) {
            Debug.LogError("Juicebox: FadeInSound: Cannot find sound named " + sound);
            Destroy(tempObj);
            return null;
        }
        tempSource.volume = 0;
        tempSource.pitch = pitch;
        tempSource.Play();
        tempObj.GetComponent<JuiceboxHelper>().FadeInSound(fadeInDuration, volume);
        if (totalDuration <= 0) {
            tempObj.GetComponent<JuiceboxHelper>().TimeoutObject(tempSource.clip.length);
        } else {
            tempSource.loop = true;
            tempObj.GetComponent<JuiceboxHelper>().TimeoutObject(totalDuration);
        }
        return tempObj;
    }

    public GameObject FadeInSoundAt(string sound, Vector3 position) {
        return FadeInSoundAt(sound, position, 3, 0, 1, 1);
    }
    public GameObject FadeInSoundAt(string sound, Vector3 position, float fadeInDuration) {
        return FadeInSoundAt(sound, position, fadeInDuration, 0, 1, 1);
    }
    public GameObject FadeInSoundAt(string sound, Vector3 position, float fadeInDuration, float totalDuration) {
        return FadeInSoundAt(sound, position, fadeInDuration, totalDuration, 1, 1);
    }
    public GameObject FadeInSoundAt(string sound, Vector3 position, float fadeInDuration, float totalDuraiton, float volume) {
        return FadeInSoundAt(sound, position, fadeInDuration, totalDuraiton, volume, 1);
    }
    /// <summary>
    /// Reuses FadeInSound and moves the player afterwards. Playback has already started at the
    /// camera position, but in the same frame, before any audio update.
    /// </summary>
    public GameObject FadeInSoundAt(string sound, Vector3 position, float fadeInDuration, float totalDuration, float volume, float pitch) {
        GameObject tempObj = FadeInSound(sound, fadeInDuration, totalDuration, volume, pitch);
        if (tempObj == null) {
            return null;
        }
        tempObj.transform.position = position;
        return tempObj;
    }

    public void FadeOutSound(string sound) {
        FadeOutSound(sound, 1, 1, 3);
    }
    public void FadeOutSound(string sound, float volume) {
        FadeOutSound(sound, volume, 1, 3);
    }
    public void FadeOutSound(string sound, float volume, float pitch) {
        FadeOutSound(sound, volume, pitch, 3);
    }
    /// <summary>
    /// The argument order is volume, pitch, then fadeOutDuration, unlike the sound methods above.
    /// Playback starts at full volume and fades out over fadeOutDuration (3 seconds by default).
    /// The helper is told to destroy the object at the end.
    /// </summary>
    public void FadeOutSound(string sound, float volume, float pitch, float fadeOutDuration) {
        GameObject tempObj = (GameObject)Instantiate(SoundPlayer, Camera.main.transform.position, Quaternion.identity);
        AudioSource tempSource = tempObj.GetComponent<AudioSource>();
        tempSource.clip = (AudioClip)Resources.Load("Juicebox/Sounds/" + sound);
        if (tempSource.clip == null) {
            Debug.LogError("Juicebox: FadeInSound: Cannot find sound named " + sound);
            Destroy(tempObj);
            return;
        }
        tempSource.pitch = pitch;
        tempSource.volume = volume;
        tempSource.Play();
        tempObj.GetComponent<JuiceboxHelper>().FadeOutSound(fadeOutDuration, true);
    }

    public void FadeOutSound(GameObject obj) {
        FadeOutSound(obj, 3, true);
    }

    public void FadeOutSound(GameObject obj, float fadeOutDuration) {
        FadeOutSound(obj, fadeOutDuration, true);
    }

    /// <summary>
    /// Needed for objects returned by FadeInSound and FadeInSoundAt. This adds a second helper even
    /// when the SoundPlayer instance already has one, so the fade runs on its own component.
    /// </summary>
    public void FadeOutSound(GameObject obj, float fadeOutDuration, bool destroyObject) {
        if (obj.GetComponent<AudioSource>() == null) {
            Debug.LogError("Juicebox: FadeOutSound: Can't find an AudioSource component on the GameObject.");
            return;
        }
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.FadeOutSound(fadeOutDuration, destroyObject);
    }


    /// <summary>
    /// Works on any object; the helper added here is responsible for the timeout.
    /// </summary>
    public void TimeOutObject(GameObject obj, float timeoutDuration) {
        JuiceboxHelper helper = obj.AddComponent(typeof(JuiceboxHelper)) as JuiceboxHelper;
        helper.TimeoutObject(timeoutDuration);
    }

}
