/// <summary>
/// GooglePlay is the only member and also the default value, 0.
/// </summary>
public enum Store
{
	GooglePlay
}
