using System;

/// <summary>
/// Keeps a number in memory and in the save as an encoded string, so that it cannot be found and
/// changed as a plain value. The encoding is an exclusive-or with a number made from the key.
/// </summary>
public class AntiCracking
{
    public static string CryptBufferStr(int value, string key)
    {
        return (value ^ KeyOf(key)).ToString("x8");
    }

    // A value never stored (Economic's fields start empty) reads as 0.
    public static int DecryptBufferStr(string buffer, string key)
    {
        if (string.IsNullOrEmpty(buffer))
        {
            return 0;
        }
        return Convert.ToInt32(buffer, 16) ^ KeyOf(key);
    }

    static int KeyOf(string key)
    {
        int k = 0x5a3c96e1;
        foreach (char c in key)
        {
            k = k * 31 + c;
        }
        return k;
    }
}
