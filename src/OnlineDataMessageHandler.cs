/// <summary>
/// Listener of the messages about online data and purchases: the offer to download the content
/// that multiplayer needs, the purchase results of UnlockLevelIAP, and buying mithril for a
/// summon the player cannot afford.
/// </summary>
public class OnlineDataMessageHandler : UIMsgListener
{
	protected static OnlineDataMessageHandler sInstance;

	public SeparateLevel DownloadLevel = SeparateLevel.lv1;

	public static OnlineDataMessageHandler GetInstance()
	{
		if (sInstance == null)
		{
			sInstance = new OnlineDataMessageHandler();
		}
		return sInstance;
	}

	/// <summary>
	/// Multiplayer plays a map of the lv1 content (UILoadingScreen). While that content is missing
	/// or outdated, its download is offered and this returns true.
	/// </summary>
	public bool NeedDownloadData()
	{
		if (SceneConfig.GetSceneConfig().GetDownloadStatus(SeparateLevel.lv1) == SceneConfig.DATA_NORMAL)
		{
			return false;
		}
		DownloadLevel = SeparateLevel.lv1;
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("DOWNLOAD_GAME_CONTENT"),
			(byte)UIMsgBox.ButtonType.OKANDCANCEL, (byte)MsgId.DOWNLOAD_DATA);
		return true;
	}

	/// <summary>
	/// Opens the mithril shop; the action (the summon) runs once the store reports a purchase paid.
	/// </summary>
	public void BuyMithirlWithAction(bool isSuper, Callback onBought)
	{
		HUDManager.GetInstance().BuyMithril();
		UnlockLevelIAP.sInstance.StartCheckPurchaseMithirl(null, onBought);
	}

	public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		UIMsgBox.instance.CloseMessage();
		if (whichMsg.EventId == (byte)MsgId.DOWNLOAD_DATA && buttonId == UIMsg.UIMsgButton.OK)
		{
			DownloadContent.sInstance.StartDownload(DownloadLevel);
		}
	}
}
