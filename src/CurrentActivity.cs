/*
 * Wraps the running Unity Android activity in a lazily created singleton, so other code can call
 * Java methods on it through JavaObject. It also reports whether the game is running on Android.
 */
using UnityEngine;

public class CurrentActivity
{
	public readonly AndroidJavaObject JavaObject;

	private static CurrentActivity activity = null;

    private CurrentActivity()
    { 
		if (activity == null) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			// Reads UnityPlayer's static currentActivity field, a lookup that needs the Android
			// runtime.
			JavaObject = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		}
    }

	public static CurrentActivity getInstance()
	{
        if (activity == null)
        {
            activity = new CurrentActivity();
        }
        return activity; 
	}

	public static bool IsAndroidPlatform(){
        return Application.platform == RuntimePlatform.Android;
    }
}
