/*
 * Keeps a soft joint limit set to zero at start; Update does nothing.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private SoftJointLimit sl = new SoftJointLimit();

	private void Start()
	{
		sl.limit = 0f;
	}

	private void Update()
	{
	}

}
