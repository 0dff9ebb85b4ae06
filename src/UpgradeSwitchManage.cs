/*
 * Shows and hides the upgrade page as one SwitchMange state, turning on the shared background, the
 * assistant queue and the upgrade-only objects. It routes the page's upgrade and sell buttons to
 * the assistant or the weapon upgrade flow according to EquipmentListManage.SelectedIsWeapon. The
 * four shared objects are not serialized: Init copies them from PageSwitch's TeamUpgradeShare, so
 * it must run before Show, ShowFromTeam or Hide.
 */
using UnityEngine;
using System;

public class UpgradeSwitchManage : SwitchMange
{
    public UpgradeManage AssistantUpgrade;
    public WeaponUpgradeManage WeaponUpgrade;

    #region 兔兔升级界面右下方正在升级的兔兔．不是升级的兔兔

    //存储升级夹子数据的空物体
    [System.NonSerialized]
    public GameObject AssistantQueueItem;

    //存储正在升级的队伍兔兔数据的空物体
    [System.NonSerialized]
    public GameObject AssistantShow;

    //存储左下方显示队伍的兔兔数据的表格
    [System.NonSerialized]
    public GridManage mGridManage;

    //Label
    [System.NonSerialized]
    public GameObject SlotLabel;

    #endregion
    public void Init()
    {
        AssistantQueueItem = PageSwitch.GetInstance().TeamUpgradeShare.AssistantQueueItem;
        AssistantShow = PageSwitch.GetInstance().TeamUpgradeShare.AssistantShow;
        mGridManage = PageSwitch.GetInstance().TeamUpgradeShare.mGridManage;
        SlotLabel = PageSwitch.GetInstance().TeamUpgradeShare.SlotLabel;
    }

    //调用是在显示升级的兔兔.还是适用于显示上次标记的兔兔。从编队界面进来，地下要显示兔兔．
    public override void Show()
    {
        base.Show();
        // A normal entry highlights the first avatar; ShowFromTeam sets this to false and
        // highlights the team's assistant through ShowUpgrade instead.
        mGridManage.StartHighlightFristAvatar = true;
        
        mGridManage.showFightingAssistant = true;

        mGridManage.AddSlotLock = false;
        PageSwitch.GetInstance().BackGround.Show();
        PageSwitch.GetInstance().AssistantQueue.Show();


        AssistantQueueItem.SetActive(true);
        //下面应该是 显示升级兔兔的模型，除此之外还有编队兔兔的表格
        //兔兔模型的父节点　正在升级的兔兔图标父节点

        //在武器升级界面，下方显示正在 升级的兔兔．其他界面隐藏
        AssistantShow.SetActive(true);
        SlotLabel.SetActive(false);

        // The buff button shows only when some buff is active; Hide always turns it off.
        if(GameWorld.GetInstance().IsHaveAnyBuff())
        {
            PageSwitch.GetInstance().BuffButton.SetActive(true);
            PageSwitch.GetInstance().UIBuffManager.OnShow();
        }

    }

    //从编队界面进来，直接显示，不做刷新
    public void ShowFromTeam()
    {
        base.Show();
        mGridManage.StartHighlightFristAvatar = false;

        mGridManage.showFightingAssistant = true;

        mGridManage.AddSlotLock = false;
        PageSwitch.GetInstance().BackGround.Show();
        PageSwitch.GetInstance().AssistantQueue.Show();


        AssistantQueueItem.SetActive(true);
        //下面应该是 显示升级兔兔的模型，除此之外还有编队兔兔的表格
        //兔兔模型的父节点　正在升级的兔兔图标父节点

        //在武器升级界面，下方显示正在 升级的兔兔．其他界面隐藏
        AssistantShow.SetActive(true);
        SlotLabel.SetActive(false);

        ///没有刷新，直接显示数据
        ShowUpgrade();
    }

    public override void Hide()
    {
        // UIUpgrade is hidden before the base state, and the title assistant is cleared so that
        // the next entry starts empty.
        UIUpgrade.Hide();
        PageSwitch.GetInstance().BackGround.Hide();
        PageSwitch.GetInstance().AssistantQueue.Hide();
        base.Hide();
        AssistantShow.SetActive(false);

        //清空在升级界面右下方显示的兔兔
        UIUpgrade.ClearTitleAssistant();

        PageSwitch.GetInstance().BuffButton.SetActive(false);
    }

    //饰品没有升级　只有分解
    public void Upgrade()
    {
        // An assistant selection opens the assistant upgrade; an item selection plays the weapon
        // upgrade effect.
        if (!EquipmentListManage.GetInstance().SelectedIsWeapon)
        {
            AssistantUpgrade.Show();
        }
        else
        {
            //升级武器
            if (EquipmentListManage.GetInstance().SelectedIsWeapon)
            {
                WeaponUpgrade.ShowEffect();
            }
        }
    }

    //是武器．
    public void Sell()
    {
        // Uses the same routing as Upgrade, decided by the same SelectedIsWeapon flag.
        if (!EquipmentListManage.GetInstance().SelectedIsWeapon)
        {
            AssistantUpgrade.Show();
        }
        else
        {
            //升级武器
            if (EquipmentListManage.GetInstance().SelectedIsWeapon)
            {
                WeaponUpgrade.ShowEffect();
            }
        }
    }

    //调用这个函数的目的在于，UIUpgrade.ClearTitleAssistant();把右下方正在升级的兔兔给清除了，
    //升级页面是从状态页面转过来的，所以，显示兔兔，要显示的话需要在重新刷新一次
    void ShowUpgrade()
    {
       

        // Delegates to the grid's HighlightFromTeam to select the assistant handed over by the
        // team page.
        GridManage.GetInstance().HighlightFromTeam();
    }
}
