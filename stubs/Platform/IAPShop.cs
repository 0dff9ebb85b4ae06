// Stand-in for the store plug-in's shop object, created once at start. No store runs here.
public class IAPShop
{
    private static IAPShop sInstance;

    public static IAPShop GetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new IAPShop();
        }
        return sInstance;
    }
}
