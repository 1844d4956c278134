/*
 * Drives a robot's two hinge motors from the punch and leave flags inherited from Controls: punch
 * bends it into a sit, and leave reverses the motors in a jump. Each FixedUpdate consumes the
 * flags. Inputs arriving within 0.01 seconds after a jump are dropped.
 */
using UnityEngine;

public class RightPlayer : Controls
{
	public bool Press;
	[SerializeField]
	private HingeJoint shoulderHJ;
	[SerializeField]
	private HingeJoint handHJ;
	private JointMotor shoulderJM;
	private JointMotor handJM;
	[SerializeField]
	private float force;
	private bool canJump;
	private SoftJointLimit sl = new SoftJointLimit();

	private float limitLeg = 80;
	private float limitFoot = 30;

	public bool isPlayer1;
	float timeCheck;
	bool isWaiting = false;
	bool isSitting = false;

	// Use this for initialization
	void Start()
	{
		sl.limit = 0;

		// Any object name containing "1" marks this robot as player one.
		if (gameObject.name.Contains("1"))
		{
			isPlayer1 = true;
		}
		else
		{
			isPlayer1 = false;
		}
		shoulderJM = new JointMotor();
		handJM = new JointMotor();
		shoulderJM.force = 10000;
		handJM.force = 10000;
		shoulderHJ.useMotor = true;
		handHJ.useMotor = true;
	}

	void FixedUpdate()
	{

		// Only a jump stamps timeCheck, so the 0.01-second window follows a jump and not a sit.
		if (Time.time - timeCheck > 0.01f)
		{
			if (punch)
			{
				punch = false;
				Sit();
			}
			if (leave)
			{
				timeCheck = Time.time;
				leave = false;
				Jump();
			}		
		}
		else
		{
			leave = false;
			 punch = false;
		}
	}

	void Sit()
	{
		if (!isSitting)
		{
			isSitting = true;
		}
		// With force 200, the shoulder turns at -100 and the hand at 200. The shoulder motor stops
		// once the angle passes -80 degrees (limitLeg).
		shoulderJM.targetVelocity = -force / 2;
		handJM.targetVelocity = force;

		if (shoulderHJ.angle < -limitLeg)
		{
			shoulderJM.targetVelocity = 0;
		}

		// JointMotor is a struct, so the edited copies take effect only when assigned back to the
		// hinges.
		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
	}

	void Jump()
	{
		if (isSitting)
		{
			isSitting = false;
		}

		shoulderJM.targetVelocity = force / 2;
		handJM.targetVelocity = -force;

		// The shoulder motor stops once its angle rises above 0 degrees.
		if (shoulderHJ.angle > 0)
		{
			shoulderJM.targetVelocity = 0;
		}

		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
	}
}
