/*
 * Makes the target invincible. Enable moves it to layer 19 and turns on both the Animator's
 * "Invince" flag and the DragonColorAnimator. Disable puts back the layer saved in the constructor
 * and turns both off.
 */
using UnityEngine;

namespace AssemblyCSharp {
    public class InvincibilityPowerup : Powerup {

        private int _originalLayer;
        private int _invincibilityLayer = 19;
        private DragonColorAnimator colorAnimator;
        private Animator targetAnimator;
		
        public InvincibilityPowerup(GameObject targetObject, float duration )
            : base( targetObject, duration ) {
            _powerupName = "Invincibility";

			// The layer is captured when the powerup is built, so disable restores this layer even
			// if the target's layer changed in between.
			_originalLayer = targetObject.layer;
			targetAnimator = _targetObject.GetComponent<Animator>();
            colorAnimator = _targetObject.GetComponent<DragonColorAnimator>();
        }

        public override void enable() {
			if(!_enabled) {
	            base.enable();
				
				if(_targetObject) {
					_targetObject.layer = _invincibilityLayer;
                    targetAnimator.SetBool("Invince", true);

                    colorAnimator.startAnimating();
		        }
	        }
        }

        public override void disable() {
            base.disable();
             
	        if(_targetObject) {
				_targetObject.layer = _originalLayer;

                targetAnimator.SetBool("Invince", false);

                colorAnimator.stopAnimating();
			}
        }
    }
}
