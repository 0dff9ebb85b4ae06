// Stand-in for the ad network's reward record: the mithril an ad paid and the ad provider.
public class AdsMithril
{
    public int Rewards;
    public string AdCp;
}
