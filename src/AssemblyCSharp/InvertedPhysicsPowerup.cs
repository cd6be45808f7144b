/*
 * Flips gravity for the player. Enabling mirrors the target vertically with a tween, sets inverted
 * gravity on DragonControl, swaps the ScreenBounds top and bottom colliders and calls
 * TimeManager.updateTimescale. Disabling undoes each of these steps. The three components are
 * found by tag in the constructor, and each step is skipped when its component was not found.
 */
using UnityEngine;

namespace AssemblyCSharp {
    public class InvertedPhysicsPowerup : Powerup {
        private DragonControl dragonControlScript;
        private ScreenBounds screenBoundsScript;
        private TimeManager timeManagerScript;

        public InvertedPhysicsPowerup(GameObject targetObject, float duration )
            : base( targetObject, duration ) {
            _powerupName = "Gravity Flip";

            dragonControlScript = GameObject.FindGameObjectWithTag("Player").GetComponent<DragonControl>();
            if(dragonControlScript == null) {
                Debug.Log("could not find dragon control script from inverted physics powerup class");
            }

            screenBoundsScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<ScreenBounds>();
            if(screenBoundsScript == null) {
                Debug.Log("could not find screen bounds script from the inverted physics powerup class");
            }

            timeManagerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<TimeManager>();
            if(timeManagerScript == null) {
                Debug.Log("could not find time manager script from the inverted physics powerup class");
            }
        }

        public override void enable() {
 			// Without this guard a second enable would flip the object back upright while gravity
 			// stayed inverted.
 			if(!_enabled) {
	            base.enable();
				
	            flipObject(_targetObject);
				
				if(dragonControlScript) {
                    dragonControlScript.setUsesInvertedGravity(true);
                }

                if(screenBoundsScript) {
                    screenBoundsScript.setTopAndBottomColliderPositionsInverted(true);
                }

                if(timeManagerScript) {
                    timeManagerScript.updateTimescale(0.25f, 1f);
                }
            }
        }

        public override void disable() {
            base.disable();
            
            // Flipping a second time negates y again, so the sign goes back to what it was before
            // enable, for example 1 to -1 to 1.
            flipObject(_targetObject);

            if(dragonControlScript) {
                dragonControlScript.setUsesInvertedGravity(false);
            }

            if(screenBoundsScript) {
                screenBoundsScript.setTopAndBottomColliderPositionsInverted(false);
            }

            // The time scale call happens only while the target still exists.
            if(timeManagerScript && _targetObject != null) {
                timeManagerScript.updateTimescale(0.25f, 1f);
            }
        }

        /// <summary>
        /// Tweens to a copy of the current scale with y negated, over half a second with overshoot
        /// easing. A null object is ignored.
        /// </summary>
        private void flipObject( GameObject gameObject ) {
            if(gameObject != null) {
                Vector3 newScale = gameObject.transform.localScale;
                newScale.y *= -1;
                Juicebox.juice.TweenScale(gameObject, newScale, 0.5f, JuiceboxTween.overshootOut);
            }
        }
    }
}
