// Stand-in for the native store plug-in (in-app purchase). No store runs here: every purchase is
// answered "not paid" (status 2) and the game's purchase check fails.
public class IAP
{
    public const int STATUS_WAITING = 0;
    public const int STATUS_REFUSED = 2;

    private static int sPurchaseStatus = STATUS_WAITING;
    private static string sErrorCode;

    public static void Purchase(string productId)
    {
        sPurchaseStatus = STATUS_REFUSED;
        sErrorCode = " (" + productId + ": no store)";
    }

    public static int purchaseStatus(object param)
    {
        return sPurchaseStatus;
    }

    public static string GetIAPErrorCode()
    {
        return sErrorCode;
    }
}
