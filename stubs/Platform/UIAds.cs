// Stand-in for the ad network's full-screen ad view: no ad is ever shown.
public class UIAds
{
    public static bool IsShow()
    {
        return false;
    }
}
