/*
 * Finds the Sumo on a parent. On the object named Bottom only, it casts a 2-unit ray along the
 * local down direction against Mask each frame, setting isUp false on a hit and true on a miss.
 */
using UnityEngine;

public class checkStatus : MonoBehaviour
{
	private Sumo sum;
	public LayerMask Mask;

	// Use this for initialization
	void Start()
	{
		Debug.Log("" + gameObject.name);
		sum = GetComponentInParent<Sumo>();
	}

	// Update is called once per frame
	void Update()
	{
		// Checks stop once ISGameOver is set, so isUp keeps its last value through the round end.
		if (gameObject.name.Equals("Bottom") && !GlobalValues.ISGameOver)
		{
			RaycastHit hit;

			if (Physics.Raycast(transform.position, -1 * transform.up, out hit, 2, Mask))
			{
				Debug.DrawLine(transform.position, hit.transform.position, Color.red, Time.deltaTime);
				sum.isUp = false;
			}

			else
			{
				sum.isUp = true;
			}
		}
	}	
}
