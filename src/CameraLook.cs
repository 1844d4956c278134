/*
 * Rotates its transform from touch drags on handheld devices, or from mouse movement while Key is
 * held elsewhere. Horizontal motion is added to yaw and the negated vertical motion to pitch.
 * LateUpdate stores the mouse position so the next Update can take the per-frame delta, and
 * CameraControl toggles this component with the right mouse button.
 */
using UnityEngine;

[System.Serializable]
public class CameraLook : MonoBehaviour {

	private Vector2 MousePositionBuffer;
	public Vector2 DeltaMousePosition;
	public bool IsHandheld;
	public bool AutoCheck = true;
	public bool FOVDepends;
	public float DefaultFOV = 60.0F;
	public float FOVDiff;
	public float DesktopSensitivity = 1;
	public float HandheldSensitivity = 1;
	public int TouchCount = 1;
	public KeyCode Key;

	public void Start()
	{
		if(AutoCheck)
		{
			// With AutoCheck on, the inspector value of IsHandheld is replaced by the detected
			// device type.
			IsHandheld = SystemInfo.deviceType == DeviceType.Handheld;
		}
	}

	public void Update()
	{
		if(IsHandheld)
		{
		// Acts only when exactly TouchCount fingers are down, and reads the last of them at index
		// TouchCount - 1.
		if(Input.touchCount == TouchCount)
		{
			if(FOVDepends)
			{
				// The turn is scaled by fov / DefaultFOV, so with fov 30 and DefaultFOV 60 the
				// same drag turns half as far.
				Quaternion rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x,rotation.eulerAngles.y + (Input.GetTouch(TouchCount - 1).deltaPosition.x * HandheldSensitivity * (GetComponent<Camera>().fov / DefaultFOV)),rotation.eulerAngles.z);
				transform.localRotation = rotation;
				// Yaw is written first and the rotation re-read, so pitch is added to the
				// already-updated angles.
				rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x + ((-Input.GetTouch(TouchCount - 1).deltaPosition.y) * HandheldSensitivity * (GetComponent<Camera>().fov / DefaultFOV)),rotation.eulerAngles.y,rotation.eulerAngles.z);
				transform.localRotation = rotation;
			}
			else
			{
				Quaternion rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x,rotation.eulerAngles.y + (Input.GetTouch(TouchCount - 1).deltaPosition.x * HandheldSensitivity),rotation.eulerAngles.z);
				transform.localRotation = rotation;
				rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x + ((-Input.GetTouch(TouchCount - 1).deltaPosition.y) * HandheldSensitivity),rotation.eulerAngles.y,rotation.eulerAngles.z);
				transform.localRotation = rotation;
			}
		}
		}
		else
		{
			// Computed even when Key is up, against the position stored in the previous
			// LateUpdate.
			DeltaMousePosition = Input.mousePosition - (Vector3)MousePositionBuffer;
			if(Input.GetKey(Key))
			{
			if(FOVDepends)
			{
				Quaternion rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x,rotation.eulerAngles.y + (DeltaMousePosition.x * DesktopSensitivity * (GetComponent<Camera>().fov / DefaultFOV)),rotation.eulerAngles.z);
				transform.localRotation = rotation;
				rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x + ((-DeltaMousePosition.y) * DesktopSensitivity * (GetComponent<Camera>().fov / DefaultFOV)),rotation.eulerAngles.y,rotation.eulerAngles.z);
				transform.localRotation = rotation;
			}
			else
			{
				Quaternion rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x,rotation.eulerAngles.y + (DeltaMousePosition.x * DesktopSensitivity),rotation.eulerAngles.z);
				transform.localRotation = rotation;
				rotation = transform.localRotation;
				rotation.eulerAngles = new Vector3(rotation.eulerAngles.x + ((-DeltaMousePosition.y) * DesktopSensitivity),rotation.eulerAngles.y,rotation.eulerAngles.z);
				transform.localRotation = rotation;
			}
			}
		}
	}

	public void LateUpdate()
	{
		// Touch input supplies its own deltaPosition, so no mouse position is stored.
		if(IsHandheld)
		return;
		MousePositionBuffer = Input.mousePosition;
	}
}
