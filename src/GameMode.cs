/// <summary>
/// The two play modes; WinConditionChecker and Powerup branch on the current one.
/// </summary>
public enum GameMode
{
	EndlessSuicide,
	SuddenSuicide
}
