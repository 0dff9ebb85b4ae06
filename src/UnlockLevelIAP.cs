/*
 * Polls the IAP purchase status every frame once a Start method arms it. On success it hides the
 * loading overlay, stops polling, and then either unlocks the level or credits mithril, saves and
 * runs the stored callback. On failure it shows a message that includes any error code.
 */
using UnityEngine;

public class UnlockLevelIAP : MonoBehaviour
{
	public static UnlockLevelIAP sInstance = null;
	
	private enum EPurchaseType
	{
		Purchase_Level,		//购买关卡
		Purchase_Mithirl,	//购买秘银
		Purcahse_Package	//购买礼包
	}
	
	private EPurchaseType mPurchaseType;
	private Callback mOnPurchaseSuccess;
	private IAPItem	mIAPItem;
	
	void Awake()			
	{ 
		DontDestroyOnLoad(gameObject);
		sInstance = this;
	}


	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bStarted)
		{
			// Status 0 keeps polling, 1 is success, and any other value is treated as failure.
			int purchaseStatus = (int)IAP.purchaseStatus(null);
			if (purchaseStatus == 0)
			{

			}
			else if (purchaseStatus == 1)	//购买成功
			{
				if(UILoadingNet.m_instance != null)
				{
					UILoadingNet.m_instance.Hide();
				}
				// Clearing the flag before delivering makes the result handled once, not again on
				// every later frame.
				this.Disable();
				
				if(mPurchaseType == EPurchaseType.Purchase_Level)
				{
					GameWorld.GetInstance().DeliverIAPUnlockLevel();
					
					//弹窗提示解锁成功
					string textPurchaseOk = LocalizationManager.GetInstance().GetString("LOC_UNLOCK_LEVEL_OK");
					UIMsgBox.instance.ShowMessage(OnlineDataMessageHandler.GetInstance(), 
					                              textPurchaseOk , (byte)2, (byte)30);					
				}
				else
				{
					// Every non-level type takes this branch; the item and callback are cleared
					// after use so a later check does not credit mithril or call back twice.
					if(mIAPItem != null)
					{
						Economic.GetInstance().AddMithril(mIAPItem.Mithril);
						GameApp.GetInstance().Save();
						mIAPItem = null;
					}
					
					if(mOnPurchaseSuccess != null)
					{
						mOnPurchaseSuccess();
						mOnPurchaseSuccess = null;
					}
				}

			}
			else								//其他错误，购买失败
			{
				if(UILoadingNet.m_instance != null)
				{
					UILoadingNet.m_instance.Hide();
				}
				this.Disable();

				//弹窗提示购买失败
				string textPurchaseFailed = LocalizationManager.GetInstance().GetString("MESSAGE_IAP_FAILED");
				// The error code, if any, is appended to the localized failure text.
				string ErrorCode = IAP.GetIAPErrorCode();
				if(ErrorCode != null)
				{
					textPurchaseFailed += ErrorCode;
				}
				UIMsgBox.instance.ShowMessage(OnlineDataMessageHandler.GetInstance(), 
				                              textPurchaseFailed , (byte)2, (byte)29);					
			}
		}
	}
	
	
	void Disable()			{ bStarted = false; }
	
	private bool bStarted = false;
	
	public void StartCheckUnlockLevel()
	{
		bStarted = true;
		mPurchaseType = EPurchaseType.Purchase_Level;		
	}
	
	public void StartCheckPurchaseMithirl(IAPItem item , Callback onPurchaseSuccess)
	{
		bStarted = true;
		mPurchaseType = EPurchaseType.Purchase_Mithirl;
		mOnPurchaseSuccess = onPurchaseSuccess;
		
		mIAPItem = item;
	}
}
