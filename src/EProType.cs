/// <summary>
/// NormalRecal is 0, followed by Relive1 through Relive4 at 1–4.
/// </summary>
public enum EProType
{
    NormalRecal,
	Relive1,
	Relive2,
	Relive3,
	Relive4
}
