// Stand-in for the cloud save service: unavailable on this device.
public class ICloudRMSManager
{
    public static bool RmsException;
    public static bool CanBeUploadAuto;

    private static ICloudRMSManager sInstance = new ICloudRMSManager();

    public static ICloudRMSManager GetInstance()
    {
        return sInstance;
    }

    public bool IsiCloudAvailable()
    {
        return false;
    }
}
