using UnityEngine;

[System.Serializable]
public class CameraTargetSet : MonoBehaviour {

	public CameraControl MainCamera;
	public Transform Target;
	public float Speed;
	public bool ExtraNear;
	public float Timed;
	public bool TimedSet;

	public void FixedUpdate()
	{
		// The countdown fires once, when it runs out. A Timed that starts at 0 never fires.
		if(Timed > 0)
		{
			Timed -= Time.fixedDeltaTime;
			if(Timed == 0)
			{
				Timed = -1;
			}
		}
		if(Timed < 0 && !TimedSet)
		{
			MainCamera.Target = Target;
			MainCamera.Speed = Speed;
			TimedSet = true;
		}
	}
	
	/// <summary>
	/// Needs a collider on this object. A near plane of 0.02 lets the camera get very close without
	/// clipping.
	/// </summary>
	public void OnMouseUp () {
		MainCamera.Target = Target;
		MainCamera.Speed = Speed;
		if(ExtraNear)
		{
		Camera.main.nearClipPlane = 0.02F;
		}
		else
		{
			Camera.main.nearClipPlane = 0.3F;
		}
	}
}
