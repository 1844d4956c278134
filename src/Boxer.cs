/*
 * Pushes a boxer's hand rigidbodies. Update consumes the PunchLeft and PunchRight flags set by
 * PlayerControl, applies the charged force, resets it to 0 and lets it refill toward
 * MaxPunchForce, shown on optional fill images.
 */
using UnityEngine;
using UnityEngine.UI;
public class Boxer : MonoBehaviour {

	[SerializeField]
	private Rigidbody LHand, RHand;
	public float MaxPunchForce;
	[SerializeField]
	private float ForceRecoverySpeed;
	public float lForce, rForce;
	public Image fillImgLeft, fillImgRight;
	public bool PunchRight,PunchLeft;
	public Controls control;
	public HingeJoint leftJoint, rightJoint;

	private void Start ()
	{
		// Stops every pair of the boxer's own colliders from hitting each other.
		Collider[] cs = transform.GetComponentsInChildren<Collider>();
		Collider[] cs2 = transform.GetComponentsInChildren<Collider>();
		foreach(Collider c in cs)
		{
			foreach(Collider h in cs2)
			{
				if(h != c)
				Physics.IgnoreCollision(c,h);
			}
		}
	}

	public void ApplyColor (Color color)
	{
		Renderer[] colorize = transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in colorize)
		{
			r.material.color = color;
		}
	}

	private void Lose ()
	{

		LoseGame();
	}

	private void LoseGame ()
	{
		print("I Lost");
		GetComponent<PlayerControl>().ShowLossMessage();
	}

	private void Update ()
	{
		if(PunchLeft)
		{
			Punch(2,lForce,0.4F);
			// A punch charged to at least half of MaxPunchForce also calls PrimaryActionButtonDown
			// on control.
			if(lForce >= MaxPunchForce/2f)
			{
				control.PrimaryActionButtonDown();
			}
			lForce = 0;
			PunchLeft = false;
		}

		if(PunchRight)
		{
			Punch(1,rForce,-0.4F);
			if(rForce >= MaxPunchForce/2f)
			{
				control.PrimaryActionButtonDown();
			}
			rForce = 0;
			PunchRight = false;
		}

		// Each frame closes a fixed fraction of the gap: with MaxPunchForce 100 and
		// ForceRecoverySpeed 0.1, a force of 0 becomes 10, then 19.
		lForce = Mathf.Lerp(lForce,MaxPunchForce,ForceRecoverySpeed);
		rForce = Mathf.Lerp(rForce,MaxPunchForce,ForceRecoverySpeed);

		if(fillImgLeft != null)
		fillImgLeft.fillAmount = lForce / MaxPunchForce;

		if(fillImgRight != null)
		fillImgRight.fillAmount = rForce / MaxPunchForce;
	}

	public void ResumeMotor1()
	{
		leftJoint.useMotor = true;
	}
	
	public void ResumeMotor2()
	{
		rightJoint.useMotor = true;
	}
	
	private void Punch(int side, float force, float direction)  {

		// side 1 selects the right hand, any other value the left; direction tilts the push
		// sideways, +0.4 for left and -0.4 for right, plus a small lift.
		Rigidbody hand = side == 1 ? RHand : LHand;
		hand.AddForce((transform.forward + (transform.up * 0.2F) + (transform.right * direction)) * force);
	}
}
