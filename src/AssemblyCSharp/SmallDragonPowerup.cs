/*
 * Shrinks the target to a uniform scale of 0.12 with a half-second tween on enable. Disable tweens
 * it back to the scale recorded in the constructor.
 */
using UnityEngine;

namespace AssemblyCSharp {
    public class SmallDragonPowerup : Powerup {

        Vector3 originalLocalScale;

        float animationDuration;

        public SmallDragonPowerup(GameObject targetObject, float duration )
            : base( targetObject, duration ) {
            _powerupName = "Small Dragon";

            // The scale is recorded only here, so disable returns the target to its size when the
            // powerup was built, not to its size just before enable.
            originalLocalScale = _targetObject.transform.localScale;

            animationDuration = 0.5f;
        }

        public override void enable() {
			if(!_enabled) {
	            base.enable();

                // Tween scale
                Vector3 newScale = new Vector3(0.12f, 0.12f, 0.12f);
                Juicebox.juice.TweenScale(_targetObject, newScale, animationDuration, JuiceboxTween.quadraticIn);
            }
        }

        public override void disable() {
            base.disable();
            
	        if(_targetObject) {
                Juicebox.juice.TweenScale(_targetObject, originalLocalScale, animationDuration, JuiceboxTween.quadraticIn);
			}
        }
    }
}
