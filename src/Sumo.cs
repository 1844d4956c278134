/*
 * Holds a robot's RobotType and status flags; checkStatus writes isUp.
 */
using UnityEngine;

public class Sumo : MonoBehaviour
{
	public RobotType type;

	public bool isUp, check1, check2;
}
