/*
 * Loads the settings file once, on the first Get, into a static map and answers every lookup from
 * it; if the file is missing the map stays empty and every key gives null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Server addresses from Resources/ServerSettings.txt (`key = value` lines).
/// </summary>
public class ServerSettings
{
    static Dictionary<string, string> sValues;

    public static string Get(string key)
    {
        if (sValues == null)
        {
            sValues = new Dictionary<string, string>();
            TextAsset asset = Resources.Load("ServerSettings", typeof(TextAsset)) as TextAsset;
            if (asset != null)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    int eq = line.IndexOf('=');
                    // eq > 0 skips lines with no '=' or with an empty key; a later duplicate key
                    // overwrites the earlier one.
                    if (eq > 0 && !line.TrimStart().StartsWith("//"))
                    {
                        sValues[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
        }
        string value;
        return sValues.TryGetValue(key, out value) ? value : null;
    }
}
