/// <summary>
/// Achievement keys; Null, the only member, has no ID.
/// </summary>
public enum Achievement
{
	Null
}
