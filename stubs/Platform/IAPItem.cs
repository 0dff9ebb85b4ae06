// Stand-in for the store plug-in's product record: a product id and the mithril it buys.
public class IAPItem
{
    public string ProductId;
    public int Mithril;
}
