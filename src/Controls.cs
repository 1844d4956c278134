using UnityEngine;

/// <summary>
/// A fighter's action button: down raises punch, up raises leave, and the driver deriving from
/// this acts on the flags in its FixedUpdate.
/// </summary>
public class Controls : MonoBehaviour
{
	public bool punch;
	public bool leave;

	public void PrimaryActionButtonDown()
	{
		punch = true;
	}

	public void PrimaryActionButtonUp()
	{
		leave = true;
	}
}
