using System.Collections.Generic;

// Stand-in for the ad networks' manager. No ad network runs here: the ad server's answers (status,
// then the ad codes it serves) are taken and left unused, and no ad pays a reward.
public class AdsManager
{
    private static AdsManager sInstance = new AdsManager();

    public static AdsManager GetInstance()
    {
        return sInstance;
    }

    public List<AdsMithril> MithrilRewardsList = new List<AdsMithril>();

    public void DownLoadAdsStatus(BytesBuffer bb)
    {
    }

    public void DownLoadAdCode(BytesBuffer bb)
    {
    }
}
