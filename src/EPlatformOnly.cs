/// <summary>
/// Platform choices: iPhone is 0 and Android is 1.
/// </summary>
public enum EPlatformOnly
{
	iPhone,
	Android
}
