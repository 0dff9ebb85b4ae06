/// <summary>
/// Finish modes numbered 0–2; CUSTOM is 0 and so the default value.
/// </summary>
public enum EFinishType
{
	CUSTOM,
	ON_CLICK,
	ON_CLICK_ANY,
}
