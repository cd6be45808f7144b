/*
 * Gives a speed boost by raising the TimeManager's standard time scale to 1.5 on enable and
 * setting it back to 1 on disable. The TimeManager is looked up once in the constructor, on the
 * object tagged "GameController", so that object must exist when the powerup is built.
 */
using UnityEngine;

namespace AssemblyCSharp {
    public class AcceleratePowerup : Powerup {
        private TimeManager timeManagerScript;

        public AcceleratePowerup(GameObject targetObject, float duration )
            : base( targetObject, duration ) {
            _powerupName = "Speed Boost";

            timeManagerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<TimeManager>();
            if(timeManagerScript == null) {
                Debug.Log("could not find time manager script from the inverted physics powerup class");
            }
        }

        public override void enable() {
			// The guard stops a second enable, while already active, from applying the boost
			// again.
			if(!_enabled) {
	            base.enable();

                if(timeManagerScript) {
                    timeManagerScript.standardTimeScale = 1.5f;
                    timeManagerScript.updateTimescale(0.5f, 0.5f);
                }

            }
        }

        public override void disable() {
            base.disable();

            timeManagerScript.standardTimeScale = 1f;

            if(_targetObject) {
                // Time.timeScale is reset straight to 1 only while the target object still exists.
                Time.timeScale = 1f;
            }
        }
    }
}
