/// <summary>
/// Internal class with no state and an empty constructor, so its instances differ only by reference
/// identity.
/// </summary>
internal class EmptyMarker
{
	public EmptyMarker()
	{
	}
}
