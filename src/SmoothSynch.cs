/*
 * Records the local pose in Start and then pulls the object 20% of the way back to it each physics
 * step, so an offset of 1 shrinks to 0.8, then 0.64.
 */
using UnityEngine;

	public class SmoothSynch : MonoBehaviour {

	private static float smoothStrength = 0.2F;
	private Vector3 pos;
	private Quaternion rot;
	private bool started;

	private void Start()
	{
		pos = transform.localPosition;
		rot = transform.localRotation;
		started = true;
	}

	private void FixedUpdate()
	{
		if(started)
		{
		transform.localPosition = Vector3.Lerp(transform.localPosition,pos,smoothStrength);
		transform.localRotation = Quaternion.Slerp(transform.localRotation,rot,smoothStrength);
		}
	}
}
