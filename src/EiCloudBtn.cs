/// <summary>
/// Two button identifiers: Upload is 0 and Download is 1.
/// </summary>
public enum EiCloudBtn
{
	Upload,
	Download
}
