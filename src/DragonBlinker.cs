using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// While blinking, alternates the sprite and both trail emitters on and off.
/// </summary>
public class DragonBlinker : MonoBehaviour {

    public float blinkInterval;
    public float showInterval;
    bool blinking;
    List<ParticleEmitter> trailEmitters;

    void Awake()
    {
        // Both children must exist with a ParticleEmitter, or Awake throws.
        ParticleEmitter exhaustEmitter = transform.FindChild("TrailParticles").gameObject.GetComponent<ParticleEmitter>();
        ParticleEmitter rightEmitter = transform.FindChild("TrailParticlesRight").gameObject.GetComponent<ParticleEmitter>();

        // All trail emitters attached to our Dragon
        trailEmitters = new List<ParticleEmitter>{
            exhaustEmitter,
            rightEmitter
        };
    }
    
    IEnumerator blinkCurrentSprite()
    {
        // The first toggle makes it true, so each cycle starts visible.
        bool enabledFlag = false;
        while (blinking)
        {
            enabledFlag = !enabledFlag;
            GetComponent<SpriteRenderer>().enabled = enabledFlag;

            // Toggle whether ALL trail emitters are enabled.
            foreach (ParticleEmitter trailEmitter in trailEmitters)
            {
                trailEmitter.emit = enabledFlag;
            }
            
            // showInterval is the time visible, blinkInterval the time hidden.
            float interval = (enabledFlag ? showInterval : blinkInterval);
            yield return new WaitForSeconds(interval);
        }
    }
    
    public void startBlinking()
    {
        blinking = true;
        // Ends a loop still waiting from an earlier start.
        StopAllCoroutines();
        StartCoroutine(blinkCurrentSprite());
    }
    
    public void stopBlinking()
    {
        blinking = false;
        // The coroutine may have left things hidden. It ends at its next wake without toggling, so
        // this state stays.
        GetComponent<SpriteRenderer>().enabled = true;

        // Set the 'emit' flag to true for all trail emitters.
        foreach (ParticleEmitter trailEmitter in trailEmitters)
        {
            trailEmitter.emit = true;
        }
    }
}
