/// <summary>
/// Which side a robot plays: the user's robot or the computer's (the second player's in VSMode).
/// </summary>
public enum RobotType
{
	none,
	userPlayer,
	computerPlayer
}
