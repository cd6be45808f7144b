/*
 * Runs the JackpotCoinSpawner, found by its tag when the powerup is built, for as long as the
 * powerup is active: enable starts spawning and disable stops it. If the spawner is missing, both
 * calls only toggle the enabled flag.
 */
using UnityEngine;

namespace AssemblyCSharp {
    public class JackpotPowerup : Powerup {

        private JackpotCoinSpawner jackpotCoinSpawner;

        public JackpotPowerup(GameObject targetObject, float duration )
            : base( targetObject, duration ) {
            _powerupName = "Jackpot";

            jackpotCoinSpawner = GameObject.FindGameObjectWithTag("JackpotCoinSpawner").GetComponent<JackpotCoinSpawner>();
            if(jackpotCoinSpawner == null) {
                Debug.Log("jackpotCoinSpawner generic spawner script not found in JackpotPowerup class.");
            }
        }

        public override void enable() {
            // The guard keeps the spawner from being started twice.
            if(!_enabled) {
                base.enable();

                if(jackpotCoinSpawner) {
                    jackpotCoinSpawner.startSpawning();
                }
            }
        }

        public override void disable() {
            base.disable();

            if(jackpotCoinSpawner) {
                jackpotCoinSpawner.stopSpawning();
            }
        }
    }
}
