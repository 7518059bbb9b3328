/// <summary>
/// Three values numbered 0 to 2, so an unset Version field holds demo.
/// </summary>
public enum Version
{
	demo,
	free,
	full
}
