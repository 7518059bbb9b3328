/// <summary>
/// Seven values numbered implicitly from uhoh as 0 to Tap as 6.
/// </summary>
public enum Sound
{
	uhoh,
	gulp,
	icecream,
	laughing,
	Click,
	hint,
	Tap
}
