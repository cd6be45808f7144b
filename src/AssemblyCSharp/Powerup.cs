using UnityEngine;

/*
 * Generic powerup properties that will be used
 * with different powerup types
 */

namespace AssemblyCSharp {
    /// <summary>
    /// Subclasses set _powerupName in their constructor and call the base enable or disable so
    /// _enabled tracks the current state.
    /// </summary>
    public class Powerup {

        // display and identification
        protected string _powerupName;

        // timing
        protected bool _enabled;
        /// <summary>
        /// Only returned through duration(); nothing here counts it down.
        /// </summary>
        protected float _duration;

        // targets
        protected GameObject _targetObject;
	
        // Constructor
        public Powerup( GameObject targetObject, float duration ) {
            _enabled = false;
            _duration = duration;
            _targetObject = targetObject;
        }

        // Powerup functionality for the target object, should
        // be overridden by inheriting classes
	    public virtual void enable() {
            _enabled = true;
        }

        public virtual void disable() {
            _enabled = false;
        }
    	
        // return the duration of the powerup
        public float duration() { return _duration; }

        public string powerupName() { return _powerupName; }
    }
}
