// Stand-in for the store plug-in's product record: the mithril it buys.
public class IAPItem
{
    public int Mithril;
}
