/*
 * Team page switcher. Init copies shared widgets from PageSwitch's TeamUpgradeShare. Show turns on
 * the assistant grid in a mode that highlights the first avatar, hides fighting assistants and
 * locks slot adding. It also opens the queue and background, and opens the buff UI when any buff
 * exists. Hide closes them again.
 */
using UnityEngine;

//操作界面切换类
public class TeamSwitchManage : SwitchMange
{
	#region member
    /// <summary>
    /// Not serialized, so these fields stay null until Init copies them; Init must run before Show
    /// or Hide.
    /// </summary>
    [System.NonSerialized]
    public GameObject AssistantQueueItem;
    [System.NonSerialized]
    public GameObject AssistantShow;
    [System.NonSerialized]
    public GridManage mGridManage;
    [System.NonSerialized]
    public GameObject SlotLabel;
    public GameObject Assistant1Slot;
	#endregion

	#region API

    public void Init()
    {
        AssistantQueueItem = PageSwitch.GetInstance().TeamUpgradeShare.AssistantQueueItem;
        AssistantShow = PageSwitch.GetInstance().TeamUpgradeShare.AssistantShow;
        mGridManage = PageSwitch.GetInstance().TeamUpgradeShare.mGridManage;
        SlotLabel = PageSwitch.GetInstance().TeamUpgradeShare.SlotLabel;
    }

    public override void Show()
    {
        base.Show();
        AssistantShow.SetActive(true);
        // These three flags set the shared grid's mode while this page is open.
        mGridManage.StartHighlightFristAvatar = true;
        mGridManage.showFightingAssistant = false;
        mGridManage.AddSlotLock = true;
        PageSwitch.GetInstance().AssistantQueue.Show();
        AssistantQueueItem.SetActive(false);
        SlotLabel.SetActive(true);
        PageSwitch.GetInstance().BackGround.Show();

        // The buff button is shown only when a buff exists, but Hide turns it off unconditionally.
        if (GameWorld.GetInstance().IsHaveAnyBuff())
        {
            PageSwitch.GetInstance().BuffButton.SetActive(true);
            PageSwitch.GetInstance().UIBuffManager.OnShow();
        }

    }

    public override void Hide()
    {
        base.Hide();
        PageSwitch.GetInstance().BackGround.Hide();
        PageSwitch.GetInstance().AssistantQueue.Hide();
        AssistantShow.SetActive(false);

        PageSwitch.GetInstance().BuffButton.SetActive(false);
    }

    #endregion
}
