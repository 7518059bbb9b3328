/// <summary>
/// Seven named values with implicit integers, amazon as 0 through OUya as 6.
/// </summary>
public enum AndroidVersion
{
	amazon,
	BarnesNoble,
	samsung,
	google,
	wildtangent,
	Standard,
	OUya
}
