/*
 * Each physics step moves the camera 10% toward the midpoint of Player and Enemy and turns it 10%
 * toward facing Player, rotated 90 degrees.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	[SerializeField]
	private Boxer Player;
	public GameObject Enemy;

	private void FixedUpdate () {

		Vector3 pos = Vector3.Lerp(Player.transform.position,Enemy.transform.position,0.5F);
		Quaternion rot = transform.rotation;
		transform.LookAt(Player.transform.position);
		transform.Rotate(0, 90, 0);
		transform.position = Vector3.Lerp(transform.position,pos,0.1F);
		transform.rotation = Quaternion.Slerp(rot,transform.rotation,0.1F);
	}
}
