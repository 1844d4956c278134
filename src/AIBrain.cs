/*
 * Drives a computer boxer. At random intervals it casts rays forward from the body and from each
 * hand, and turns the result into punches through PlayerControl, which sets flags that Boxer
 * applies on its next Update. Start gives the boxer a random colour, and lastShot remembers the
 * side of the last aimed punch.
 */
using UnityEngine;

public class AIBrain : MonoBehaviour {

	[SerializeField]
	private float MaxTimeBetweenPunches;
	private int lastShot;
	private float punchTimer = 0;
	public LayerMask Mask;
	public PlayerControl control;
	public Transform hand1,hand2;

	/// <summary>
	/// Carries one CheckHit outcome to Update: whether a ray hit, the ray start and the hit
	/// object's position for the debug line, and which hand should punch.
	/// </summary>
	public class RaycastReturn
	{
		private bool _isCollided = false;
		private bool _isLeft = false;
		private bool _isRight = false;
		private Vector3 _sPos = Vector3.zero;
		private Vector3 _ePos = Vector3.zero;

		public bool isCollided
		{
			get{return _isCollided;}
			set{_isCollided = value;}
		}

		public bool isLeft
		{
			get{return _isLeft;}
			set{_isLeft = value;}
		}
		
		public bool isRight
		{
			get{return _isRight;}
			set{_isRight = value;}
		}

		public Vector3 sPOS
		{
			get{return _sPos;}
			set{_sPos = value;}
		}
		
		public Vector3 ePOS
		{
			get{return _ePos;}
			set{_ePos = value;}
		}
	}

	private void Start ()
	{
		GetComponent<Boxer>().ApplyColor(new Color(Random.value, Random.value, Random.value));
	}

	/// <summary>
	/// Tries the body ray first, then hand1, then hand2, each 5 units long against Mask, and stops
	/// at the first hit. Only a hand2 hit sets isRight. A body or hand1 hit leaves both side flags
	/// false, so Update picks the hand at random.
	/// </summary>
	public RaycastReturn CheckHit()
	{
		RaycastHit hit = new RaycastHit();
		bool isCollided = Physics.Raycast(transform.position, transform.forward, out hit, 5,Mask.value);
		RaycastReturn result = new RaycastReturn();


		if(!isCollided)
		{
			isCollided = Physics.Raycast(hand1.position, hand1.forward, out hit, 5,Mask.value);
			if(!isCollided)
			{
				isCollided = Physics.Raycast(hand2.position, hand2.forward, out hit, 5,Mask.value);
				if(!isCollided)
				{
					result.isCollided = false;
					result.sPOS = Vector3.zero;
					result.ePOS = Vector3.zero;
					result.isLeft = true;
					result.isRight = false;
				}
				else
				{
					result.isCollided = true;
					result.sPOS = hand2.position;
					result.ePOS = hit.transform.position;
					result.isLeft = false;
					result.isRight = true;
				}
			}
			else
			{
				result.isCollided = true;
				result.sPOS = hand1.position;
				result.ePOS = hit.transform.position;
				result.isLeft = false;
				result.isRight = false;
			}
		}
		else
		{
			result.isCollided = true;
			result.sPOS = transform.position;
			result.ePOS = hit.transform.position;
		}

		return result;
	}

	private void Update()
	{
		// punchTimer starts at 0, so the first check fails and the first decision comes on the
		// second frame. After that, each decision waits a random time between 0 and
		// MaxTimeBetweenPunches.
		if(punchTimer < 0)
		{
			punchTimer = Random.Range(0,MaxTimeBetweenPunches);

			RaycastReturn result = CheckHit();
			if(result.isCollided)
			{
				Debug.DrawLine(result.sPOS,result.ePOS,Color.green,Time.deltaTime,false);
				if(result.isLeft)
				{
					lastShot = -1;
					control.LeftPunch();
				}
				else if(result.isRight)
				{
					lastShot = 1;
					control.RightPunch();
				}
				else
				{
					// Left with chance 0.5, right with chance 0.25, otherwise both hands; the
					// double punch leaves lastShot unchanged.
					if(Random.value > 0.5F)
					{
						lastShot = -1;
						control.LeftPunch();
					}
					else 
						if(Random.value > 0.5F)
					{
						lastShot = 1;
						control.RightPunch();
					}
					else
					{
						control.LeftPunch();
						control.RightPunch();
					}
				}
			}
			else
			{
				// With nothing in reach it still swings, using the right hand unless the last
				// aimed punch was right.
				if(lastShot == 1)
				{
					control.LeftPunch();
				}
				else
				{
					control.RightPunch();
				}
			}
		}

		punchTimer -= Time.deltaTime;
	}
}
