/// <summary>
/// Joins two strings; string.Concat treats a null argument as empty.
/// </summary>
public class StringUtility
{
    public static string Contact(string a, string b)
    {
        return string.Concat(a, b);
    }
}
