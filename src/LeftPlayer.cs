/*
 * Moves a two-hinge limb with motors: the inherited punch flag drives both joints backward through
 * Sit, and leave drives them forward through Jump, with the hand at full force and the shoulder at
 * half. Input is ignored for 0.01 s after each Jump.
 */
using UnityEngine;
public class LeftPlayer : Controls
{
    public bool Press = false;
    [SerializeField]
    HingeJoint shoulderHJ;
    [SerializeField]
    HingeJoint handHJ;
    JointMotor shoulderJM;
    JointMotor handJM;
    [SerializeField]
    float force;
    bool canJump;
    SoftJointLimit sl = new SoftJointLimit();
    float limitLeg = 80;
    float limitFoot = 30;
    float timeCheck;
    bool isWaiting;
    bool isShifted;
    bool isSitting;

    void Start()
    {
        shoulderJM = new JointMotor();
        handJM = new JointMotor();
        shoulderJM.force = 1000;
        handJM.force = 1000;
        shoulderHJ.useMotor = true;
        handHJ.useMotor = true;
    }

    void FixedUpdate()
    {

        // Within 0.01 s after a Jump both flags are dropped without acting. Otherwise punch is
        // handled before leave, so when both are set, the Jump motor setting wins.
        if (Time.time - timeCheck > 0.01f) {
            if (punch == true)
            {
                Sit();
                punch = false;
            }

            if (leave == true)
            {
                timeCheck = Time.time;
                leave = false;

                Jump();
            }
        } else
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

        // Example: with force 600 the shoulder targets -300 and the hand -600 degrees per second;
        // Jump uses the same values with a positive sign.
        shoulderJM.targetVelocity = -force / 2;
        handJM.targetVelocity = -force;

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
        handJM.targetVelocity = force;

        shoulderHJ.motor = shoulderJM;
        handHJ.motor = handJM;
    }
}
