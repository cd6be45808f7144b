/*
 * Makes a slider joint swing between its limits by starting the motor at a random speed and
 * flipping its direction each time the translation reaches either limit.
 */
using UnityEngine;

public class SliderJointOscillation : MonoBehaviour {

	SliderJoint2D sliderJoint;
	float minTranslation;
	float maxTranslation;
	public bool startInUpDirection;
	public int maxMotorSpeed;
	public int minMotorSpeed;

	// Use this for initialization
	void Start () {
		sliderJoint = GetComponent<SliderJoint2D>();

		maxTranslation = sliderJoint.limits.max;
		minTranslation = sliderJoint.limits.min;

		JointMotor2D motor = sliderJoint.motor;
		
		// Integer arguments pick the integer overload, so maxMotorSpeed itself is never chosen.
		float motorSpeed = Random.Range(minMotorSpeed, maxMotorSpeed);

		if (startInUpDirection == false) {
			motorSpeed *= -1;
		}

		motor.motorSpeed = motorSpeed;		
		sliderJoint.motor = motor;
	}
	
	void FixedUpdate () {
		// Motor is a struct, so it is copied, changed and assigned back.
		if (sliderJoint.jointTranslation >= maxTranslation || sliderJoint.jointTranslation <= minTranslation) {
			JointMotor2D motor = sliderJoint.motor;
			motor.motorSpeed = sliderJoint.motor.motorSpeed * -1;
			sliderJoint.motor = motor;
		}
	}
}
