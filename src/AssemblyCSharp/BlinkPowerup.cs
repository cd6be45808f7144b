/*
 * Starts blinking through the DragonBlinker component of the target on enable and stops it on
 * disable. Both steps are skipped once the target has been destroyed. The component is fetched in
 * the constructor, so the target must not be null at that point.
 */
using UnityEngine;

namespace AssemblyCSharp {
    public class BlinkPowerup : Powerup {

        private Animator targetAnimator;
        private DragonBlinker dragonBlinker;
		
        public BlinkPowerup(GameObject targetObject, float duration )
            : base( targetObject, duration ) {
            _powerupName = "Blink";

			targetAnimator = _targetObject.GetComponent<Animator>();
            dragonBlinker = _targetObject.GetComponent<DragonBlinker>();
        }

        public override void enable() {
			// Repeated enables while active do not restart the blinking.
			if(!_enabled) {
	            base.enable();
				
				if(_targetObject) {
                    dragonBlinker.startBlinking();
		        }
            }
        }

        public override void disable() {
            base.disable();
             
	        if(_targetObject) {
                dragonBlinker.stopBlinking();
			}
        }
    }
}
