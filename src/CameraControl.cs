/*
 * Moves a camera rig after Target. Update reads the mouse to pick or reset the target and to
 * toggle a CameraLook component found by name. FixedUpdate pulls the camera in against obstacles,
 * then smooths the rig's position and rotation toward Target.
 */
using UnityEngine;

[System.Serializable]
public class CameraControl  : MonoBehaviour {

	public Transform Target,DefaultTarget;
	public Camera MainCamera;
	public float Speed;
	public bool DoSyncRotation,DoSyncPosition;
	public Vector3 velocity = Vector3.zero;
	public bool Smart;
	public float TargetVelocity;
	public float TargetVelocityCalculator;
	public Vector3 TargetBuff1,TargetBuff2;
	public LayerMask CameraDebugRaycastMask;

	public void Update ()
	{
		if(Input.GetKeyDown("mouse 1"))
		{
			(gameObject.GetComponent("CameraLook") as MonoBehaviour).enabled = true;
		}
		if(Input.GetKeyUp("mouse 1"))
		{
			(gameObject.GetComponent("CameraLook") as MonoBehaviour).enabled = false;
		}
		if (Input.GetKeyDown("mouse 0"))
		{
			RaycastHit hit = new RaycastHit ();
			Ray ray = MainCamera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit))
			{
				Debug.DrawLine(ray.origin,hit.point);
				if(hit.transform.tag == "Followable")
				Target = hit.transform;
			}
		}
		if (Input.GetKeyUp("mouse 2"))
		{
			Target = DefaultTarget;
		}
	}

	public void FixedUpdate()
	{
		RaycastHit hit = new RaycastHit();
		// Casts from the rig toward the camera, normalising the direction by dividing by the
		// distance. A hit within 5 units puts the camera 0.2 short of it, so a hit at 3 gives
		// local z 2.8; otherwise z returns to 5.
		bool isCollided = Physics.Raycast(transform.position,(MainCamera.transform.position - transform.position) / Vector3.Distance(MainCamera.transform.position,transform.position),out hit,5,CameraDebugRaycastMask.value);
		if(isCollided)
		{
			float newOrigin = hit.distance - 0.2F;
			Vector3 cameraPosition = MainCamera.transform.localPosition;
			cameraPosition.z = newOrigin;
			MainCamera.transform.localPosition = cameraPosition;
		}
		else
		{
			Vector3 cameraPosition = MainCamera.transform.localPosition;
			cameraPosition.z = 5;
			MainCamera.transform.localPosition = cameraPosition;
		}
		if(Smart)
		{
		// Adding 0.5 per step re-samples TargetBuff1 every second physics step; TargetVelocity is
		// the distance moved since that sample plus 0.1.
		TargetVelocityCalculator += 0.5F;
		TargetBuff2 = Target.transform.position;
		TargetVelocity = Vector3.Distance(TargetBuff1,TargetBuff2) + 0.1F;
		if(TargetVelocityCalculator >= 1)
		{
			TargetBuff1 = Target.transform.position;
			TargetVelocityCalculator = 0;
		}
		}
		if(DoSyncPosition)
		{
			// Speed 10 and TargetVelocity 0.5 give a smoothing time of 5 / 10 / 0.5 = 1 second;
			// faster targets are followed more tightly.
			transform.position = Vector3.SmoothDamp(transform.position,Target.position,ref velocity,(5/ Speed / TargetVelocity));
		}
		if(DoSyncRotation)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation,Target.rotation,0.2F / Speed);
		}
	}
}
