/*
 * Gives the game one static entry point for ad, offer-wall and device calls. Many wrappers are
 * empty or return fixed values. The others forward by name to Java methods on the activity from
 * CurrentActivity, or to AndroidPluginScript. GetSimType asks the activity once for an integer sim
 * type and caches it. The Is... checks compare that value with the private constants, and
 * ViewMoreGames picks its action from them.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class FlurryScript
{
    /// <summary>
    /// Compared with GetSimType's result. Any other value, including the 0 returned off Android,
    /// matches none of the Is... checks.
    /// </summary>
    private const int MOBILE_MM = 1;
    private const int UNICOM_WO = 2;
    private const int TELECOM_LOVEGAME = 3;
    private const int XIAO_MI = 4;
    private const int JIANGSU_MOBILE = 5;
    private static int simType;

    [DllImport("__Internal")]
    protected static extern void _InitAds();

    [DllImport("__Internal")]
    protected static extern void _PlayFlurryVideo();

    [DllImport("__Internal")]
    protected static extern void _Tapjoy();

    [DllImport("__Internal")]
    protected static extern void _MoreGame();

    [DllImport("__Internal")]
    protected static extern void _PlayAdcolonyVideo();

    [DllImport("__Internal")]
    protected static extern void _Chartboost();

    [DllImport("__Internal")]
    protected static extern void _YouMi();
    
    [DllImport("__Internal")]
    protected static extern void _SendAppStatus(byte status);

    [DllImport("__Internal")]
    protected static extern string _GetAdAddress();

    [DllImport("__Internal")]
    protected static extern string _GetCFUUID();

    [DllImport("__Internal")]
    protected static extern bool _GetIsNewChain();

    [DllImport("__Internal")]
    protected static extern bool _SaveKeyChain(string uuid);
    
    [DllImport("__Internal")]
    protected static extern void _CheckAdsMithrilRewards();

    public FlurryScript()
    {
        
    }

    /// <summary>
    /// Set after the first Java query returns, so GetSimType asks the activity at most once per
    /// run.
    /// </summary>
    static bool isSimeTypeInit = false;
    public static void InitAds()
    {
    }

    public static void PlayFlurryVideo()
    {
    }

    public static void Tapjoy()
    {
        // No platform check here, unlike GetSimType; CurrentActivity.getInstance needs the Android
        // runtime.
        CurrentActivity.getInstance().JavaObject.Call("showTapJoy", new object[] { });
    }

    public static void MoreGame()
    {
        CurrentActivity.getInstance().JavaObject.Call("showFlurry", new object[] { });
    }

    public static void PlayAdcolonyVideo()
    {
        CurrentActivity.getInstance().JavaObject.Call("showAdcolony", new object[] { });
    }

    public static void Chartboost()
    {
    }

    public static void YouMi()
    {
    }

    public static void SendAppStatus(byte status)
    {
    }

    public static string GetAdAddress()
    {
        return string.Empty;
    }

    public static string GetCFUUID()
    {
		return AndroidPluginScript.GetAndroidId();
    }

    public static bool GetIsNewChain()
    {
        return false;
    }

    public static void SaveKeyChain(string uuid)
    {
    }

    public static void ShowSponsorPay()
    {
        CurrentActivity.getInstance().JavaObject.Call("ShowSponsorPayOfferWall", new object[] { });
    }

    public static void isStart()
    {
        AndroidPluginScript.isStart();
    }

    public static void CheckAdsMithrilRewards()
    {
    }

    /// <summary>
    /// Off Android this returns 0, so every Is... check is false there. On Android the first call
    /// stores the activity's answer and later calls reuse it; for example, a first answer of 5
    /// keeps IsJiangSuMobile true for the rest of the run.
    /// </summary>
    private static int GetSimType()
    {
        if (CurrentActivity.IsAndroidPlatform())
        {
            if (!isSimeTypeInit)
            {
                simType = CurrentActivity.getInstance().JavaObject.Call<int>("GetSimType", new object[] { });
                isSimeTypeInit = true;
            }
            return simType;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// For JIANGSU_MOBILE it hands off to the activity's ViewMoreGames, and for TELECOM_LOVEGAME it
    /// opens a web page. Any other sim type, or a non-Android platform, does nothing.
    /// </summary>
    public static void ViewMoreGames()
    {
        if (CurrentActivity.IsAndroidPlatform())
        {
            if (IsJiangSuMobile())
            {
                CurrentActivity.getInstance().JavaObject.Call("ViewMoreGames", new object[] { });
            }
            else if (IsTelecomLoveGame())
            {
                Application.OpenURL("http://wapgame.189.cn");
            }
        }
    }

    public static bool IsUnicomWo()
    {
        return (FlurryScript.UNICOM_WO == GetSimType());
    }

    public static bool IsMobileMM()
    {
        return (FlurryScript.MOBILE_MM == GetSimType());
    }

    public static bool IsTelecomLoveGame()
    {
        return (FlurryScript.TELECOM_LOVEGAME == GetSimType());
    }

    public static bool IsXiaoMi()
    {
        return (FlurryScript.XIAO_MI == GetSimType());
    }

    public static bool IsJiangSuMobile()
    {
        return (FlurryScript.JIANGSU_MOBILE == GetSimType());
    }
}
