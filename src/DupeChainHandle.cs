/*
 * A data holder with public fields for one target GameObject and no methods.
 */
using UnityEngine;

public class DupeChainHandle {
    public GameObject targetGameObject;
    public bool scaleUpdated = false;
    public bool hasBeenMoved = false;
    public float macroScale = 1;
    public bool hasMotorShifted = false;
}
