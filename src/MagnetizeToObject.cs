/*
 * Pulls this rigidbody toward a target object once it is within 7 units, switching to light,
 * high-drag physics while it is pulled. setTargetObject sets the target, and Update then applies
 * force every frame while the target reference is not null. When the reference reads null, the
 * saved mass and drag are restored. While the object is pulled, the DistanceJoint2D on the paired
 * object is disabled. Clearing the target before any force has been applied re-enables that joint
 * at the current separation.
 */
using UnityEngine;

public class MagnetizeToObject : MonoBehaviour {

	private GameObject targetObject;
	public float magneticScaleFactor;
	private float originalLinearDrag;
	private float originalAngularDrag;
	private float originalMass;

    /// <summary>
    /// True while the magnet values are applied, so the swap and the restore each run only once per
    /// change.
    /// </summary>
    private bool rigidbodyPropertiesWereUpdatedFromOriginal;
    /// <summary>
    /// Set on the first frame a force is applied and not cleared in this class; after that,
    /// setTargetObject ignores null.
    /// </summary>
    private bool startedForceApplication;

	private static float coinMagnetMass = 0.01f; // lower value is less mass
	private static float coinMagnetLinearDrag = 3;
	private static float coinMagnetAngularDrag = 0.1f;

	void Start () {
		// The original values are captured in Start, before any attraction can change them.
		storeRigidbodyProperties();
	}
	
	void Update () {
		if (targetObject != null) {
			applyForceTowardsTargetObjectWithProximity(7);
		} else {
			if (rigidbodyPropertiesWereUpdatedFromOriginal) {
				applyOriginalRigidbodyProperties ();
			}
		}
	}

	private void storeRigidbodyProperties() {
		originalMass = rigidbody2D.mass;
		originalLinearDrag = rigidbody2D.drag;
		originalAngularDrag = rigidbody2D.angularDrag;
	}

	private void updateRigidbodyPropertiesIfNecessary() {
		if (!rigidbodyPropertiesWereUpdatedFromOriginal) {
			rigidbody2D.mass = coinMagnetMass;
			rigidbody2D.drag = coinMagnetLinearDrag;
			rigidbody2D.angularDrag = coinMagnetAngularDrag;

			rigidbodyPropertiesWereUpdatedFromOriginal = true;
		}
	}

	private void applyOriginalRigidbodyProperties() {
		rigidbody2D.mass = originalMass;
		rigidbody2D.drag = originalLinearDrag;
		rigidbody2D.angularDrag = originalAngularDrag;

		rigidbodyPropertiesWereUpdatedFromOriginal = false;
	}

	private void applyForceTowardsTargetObjectWithProximity(float proximity) {
		Vector3 targetDirection = (targetObject.transform.position - transform.position);

		// Example: a target 5 units away with proximity 7 gets a force; at 8 units nothing happens
		// that frame and the physics values are not changed.
		if (proximity >= targetDirection.magnitude) {
            startedForceApplication = true;
			updateRigidbodyPropertiesIfNecessary ();
            detatchPairedObject();

			// Normalizing makes the force magnitude equal magneticScaleFactor at any distance
			// inside the range.
			targetDirection.Normalize();
			rigidbody2D.AddForce(targetDirection * magneticScaleFactor);
		}
	}

    public void setTargetObject(GameObject target)
    {
        // Once force has started, passing null is ignored, so the target and the disabled joint
        // stay as they are.
        if (target == null && startedForceApplication) {
            return;
        }

		targetObject = target;
		if (targetObject == null) {
			reattchPairedObject ();
		}
	}

    private void detatchPairedObject()
    {
		PairedObject pairedObject = gameObject.GetComponent<PairedObject>();
        if (pairedObject != null)
        {
            GameObject paired = pairedObject.pariedObject;
            if (paired)
            {
                paired.GetComponent<DistanceJoint2D>().enabled = false;
            }
        }
    }

    private void reattchPairedObject()
    {
		PairedObject pairedObject = gameObject.GetComponent<PairedObject>();

        if (pairedObject != null)
        {
            GameObject paired = pairedObject.pariedObject;
            if (paired)
            {
                // The joint length is set to the current separation before it is enabled, so the
                // joint holds the objects where they are now.
                paired.GetComponent<DistanceJoint2D>().distance = Vector3.Distance(transform.position, paired.transform.position);
                paired.GetComponent<DistanceJoint2D>().enabled = true;
            }
        }
    }
}
