/*
 * Records the starting yaw as target, zeros the error and integral terms and caches the Rigidbody;
 * FixedUpdate is empty, so no force is applied.
 */
using UnityEngine;

public class PlayerStability : MonoBehaviour
{
	private float error, perviousError, proportional, Derivative, integral, force, sum;
	public float target, presentCoefficient, pastCoefficient, futureCoefficient;
	private Rigidbody rigidBody;
	
	void Start()
	{
		Initilization();
	}

	private void Initilization()
	{
		target = transform.eulerAngles.y;

		Debug.Log("ang " + target);
		integral = 0.0f;
		error = 0.0f;
		perviousError = 0.0f;
		rigidBody = transform.GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
	}
}
