/*
 * Shown after a failed battle, with four buttons that each leave through UIPauseMenu.GeneralOnQuit
 * to a different page. Only the thank button can restart instead, and only when shouldContinue is
 * true.
 */
using UnityEngine;

public class UISuggest : MonoBehaviour
{
	public GameObject thankBtton;
	public GameObject equipButton;
	public GameObject shopButton;
	public GameObject summonButton;

	public bool shouldContinue = false;

	void Awake()
	{
		UIEventListener listener = UIEventListener.Get(thankBtton);
		listener.onClick += OnThank;
		
		listener = UIEventListener.Get(equipButton);
		listener.onClick += OnEquip;
		
		listener = UIEventListener.Get(shopButton);
		listener.onClick += OnShop;
		
		listener = UIEventListener.Get(summonButton);
		listener.onClick += OnSummon;
	}

	void Start()
	{
	}

	void Update()
	{
	}
	
	void OnThank(GameObject go)
	{
		//should not continue because now it is impossible that click suggest message box
		// when not continuing
		if (shouldContinue)
		{
			// The page hides itself before restarting, since GenericRestart doesn't close any
			// popup.
			gameObject.SetActive(false);
			UIPauseMenu.GenericRestart();
		}
		else
		{
			UIPauseMenu.GeneralOnQuit(PageMessage.PageStart);
		}
	}
	
	void OnEquip(GameObject go)
	{
		UIPauseMenu.GeneralOnQuit(PageMessage.PageUpgrade_New);
	}
	void OnShop(GameObject go)
	{
		UIPauseMenu.GeneralOnQuit(PageMessage.PageShop);
	}
	void OnSummon(GameObject go)
	{
		UIPauseMenu.GeneralOnQuit(PageMessage.PageSummon);
	}
}
