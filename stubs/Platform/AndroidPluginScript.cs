using System;
using System.IO;
using UnityEngine;

// Stand-in for the Android device plug-in. The device id comes from the AndroidId setting, or is
// made once and kept in persistentDataPath; no dialog opens here.
public class AndroidPluginScript
{
    public static string GetAndroidId()
    {
        string id = ServerSettings.Get("AndroidId");
        if (!string.IsNullOrEmpty(id))
        {
            return id;
        }
        string path = Path.Combine(Application.persistentDataPath, "android_id");
        if (!File.Exists(path))
        {
            File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
        }
        return File.ReadAllText(path);
    }

    public static void isStart()
    {
    }

    public static void EditRoleName()
    {
    }

    public static void ShowHelpDialog(int helpType)
    {
    }
}
