using System.Collections.Generic;

// Stand-in for the ad networks' manager. No ad network runs here: it reads the ad server's
// answers (status, then the ad codes it serves) and no ad pays a reward.
public class AdsManager
{
    private static AdsManager sInstance = new AdsManager();

    public static AdsManager GetInstance()
    {
        return sInstance;
    }

    public List<AdsMithril> MithrilRewardsList = new List<AdsMithril>();
    public byte AdsStatus;
    public List<string> AdCodes = new List<string>();

    public void DownLoadAdsStatus(BytesBuffer bb)
    {
        if (bb.ReadShort() == 0)
        {
            AdsStatus = bb.ReadByte();
        }
    }

    public void DownLoadAdCode(BytesBuffer bb)
    {
        AdCodes.Clear();
        if (bb.ReadShort() == 0)
        {
            int count = bb.ReadInt();
            for (int i = 0; i < count; i++)
            {
                AdCodes.Add(bb.ReadString());
            }
        }
    }
}
