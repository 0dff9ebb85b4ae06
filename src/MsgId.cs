/// <summary>
/// Event ids of the message boxes whose replies go to OnlineDataMessageHandler, which also gets 29 and 30
/// from UnlockLevelIAP.
/// </summary>
public enum MsgId
{
    DOWNLOAD_DATA = 31,
}
