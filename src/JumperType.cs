/// <summary>
/// An enum with no members, so its only value is 0.
/// </summary>
public enum JumperType
{
}
