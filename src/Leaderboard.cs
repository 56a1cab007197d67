/// <summary>
/// Null is 0, Endless 1 and Sudden 2, in declaration order.
/// </summary>
public enum Leaderboard
{
	Null,
	Endless,
	Sudden
}
