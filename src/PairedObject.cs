/*
 * Holds a reference to another object; MagnetizeToObject uses it to reach that object's
 * DistanceJoint2D.
 */
using UnityEngine;

public class PairedObject : MonoBehaviour {

	public GameObject pariedObject;
}
