/*
 * Pulls coins toward the target. Enable gathers each object tagged "Coin" and points its
 * MagnetizeToObject at the target. Disable clears that target on every coin it recorded. The coins
 * list is the state the two calls share, and disable empties it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp {
    public class CoinMagnetPowerup : Powerup {

        private List<GameObject> coins;

        public CoinMagnetPowerup(GameObject targetObject, float duration )
            : base( targetObject, duration ) {
            _powerupName = "Coin Magnet";
            coins = new List<GameObject>();
        }

        public override void enable() {
            base.enable();
            
            GameObject[] taggedCoins = GameObject.FindGameObjectsWithTag("Coin");

            foreach(GameObject coinGameObject in taggedCoins) {
                // Enable has no active guard, so a later call only sets up coins that appeared
                // since the previous call.
                if(!coins.Contains(coinGameObject)) {

                    coins.Add(coinGameObject);

                    MagnetizeToObject coinScript = coinGameObject.GetComponent<MagnetizeToObject>();
                    coinScript.setTargetObject(this._targetObject);
                }
            }
        }

        public override void disable() {
            base.disable();
            
            foreach(GameObject coinGameObject in coins) {
                // A coin destroyed after pickup compares equal to null in Unity, so it is skipped
                // here.
                if(coinGameObject) {
                    MagnetizeToObject coinScript = coinGameObject.GetComponent<MagnetizeToObject>();

                    if(coinScript) {
                        coinScript.setTargetObject(null);
                    }
                }
            }

            coins.Clear();
        }
    }
}
