/*
 * Drives the item list of the upgrade screen. It builds one row per weapon, accessory or hat in
 * the player's depot, tracks which row or creature slot surface is highlighted and opens its
 * details. It also handles selling or disassembling either the highlighted item or the highlighted
 * assistant. Rows are reused: AddNewItem grows or hides children so each Tab method can fill them
 * by index. Selling takes two steps: DisassembleMessage works out and shows the price, stores
 * mSellPrice for accessories and hats, and sets Disassemble as the message box delegate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class EquipmentListManage : MonoBehaviour
{
    public GameObject Item;
    public UIGrid mUIGrid;

    /// <summary>
    /// Set in Awake; GetInstance returns null until this component has woken.
    /// </summary>
    static EquipmentListManage ME;
    public SlotEquipment mSlotEquipment;
    public GameObject SellBuuton;
    public GameObject UpgradeButton;
    public UIPanel mUIPanel;
    public UIUpgrade mUIUpgrade;

    /// <summary>
    /// The highlighted row; null means no item on the left list is selected.
    /// </summary>
    [System.NonSerialized]
    public EquipBaseItem EquipmentHighLight = null;

    /// <summary>
    /// Price computed by DisassembleMessage for accessories and hats and read by Disassemble, so
    /// the message step must run first.
    /// </summary>
    private int mSellPrice = 0;

    //true = 高亮的是武器，配饰，帽子　false = 英雄
    //每次SetEquipmentHighlight 前要先判断这个变量  而SelectedIsWeapon用在SetEquipmentHighlight'里
    public bool SelectedIsWeapon = true;


    public static EquipmentListManage GetInstance()
    {
        return ME;
    }

    void Awake()
    {
        ME = this;
    }

    //设置高亮，应该这么去理解比较合理，左侧的武器装备配饰处于高亮状态,右侧的people头像处于高亮状态.
    //刷新展示状态的天赋等信息
    public void SetEquipmentHighLight(EquipBaseItem Item)
    {
        // Turns off the previous row's highlight before switching, so at most one row is lit.
        if (EquipmentHighLight != null)
            EquipmentHighLight.HightLightBack.SetActive(false);

        EquipmentHighLight = Item;
        if (EquipmentHighLight != null)
        {
            // Any non-null item marks the selection as an item rather than an assistant.
            SelectedIsWeapon = true;
            EquipmentHighLight.HightLightBack.SetActive(true);

            // Weapons carry an EquipObj and accessories and hats do not. A creature slot surface
            // shows the type fitted in its slot; other rows show their own type.
            if (Item.EquipObj != null)
            {
                //点击了武器,箭头高亮显示
                EquipmentHighLight.SlotEquipment.Show(Item.EquipObj, Item.Type);
            }
            else
            {

                /// 对兔兔添加装备。看原来的实现过程，是把装备拖动到兔兔。安装的是兔兔头顶装备
                /// 而对兔兔安装装备卸载装备，是在此项。所以，要在此处修改。

                ZombieDragDropSurface zombieDDS = Item as ZombieDragDropSurface;

                //如果是对大怪兽操作
                if (zombieDDS != null)
                {
                    ///显示右侧"已经安装的装饰"的信息
                    EquipmentHighLight.SlotEquipment.ShowAccess(zombieDDS.SlotItemType);
                }
                else
                {
                    //对兔兔添加装备，装备一头顶戴，怎么安装到兔兔。
                    EquipmentHighLight.SlotEquipment.ShowAccess(Item.Type);
                }
            }
            // Turns off the highlighted assistant's background and shows its frame instead, while
            // the item keeps the full highlight.
            if (RoleBase.HighlightRoleItemManage != null)
            {
                RoleBase.HighlightRoleItemManage.HighlightBack.gameObject.SetActive(false);
                if (RoleBase.HighlightRoleItemManage.HighlightBackFrame)
                    RoleBase.HighlightRoleItemManage.HighlightBackFrame.SetActive(true);
            }
        }
        else
        {
            //点击选择升级的兔兔.装备,武器图标可能为空，但是此处应该隐藏箭头了出去．
            //点击的不是武器装备,一般指点击了大怪兽．修复了此BUG的
            if (SelectedIsWeapon)
            {
                // Clearing the highlight while an item was selected closes the detail panel and
                // hides both buttons; if an assistant was selected, nothing else changes.
                mSlotEquipment.Hide();
                SellBuuton.SetActive(false);
                UpgradeButton.SetActive(false);
            }
        }
    }

    //添加数据，武器的数量
    void AddNewItem(int num)
    {
        // num is the wanted row count minus the current child count. A positive num adds that many
        // copies of Item; a negative num hides the last -num children (5 children and num = -2
        // hides children 3 and 4). Hidden rows stay as children for later reuse.
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                NGUITools.AddChild(gameObject, Item);
            }
        }
        else
        {
            if (num < 0)
            {
                for (int i = transform.childCount + num; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        // Asks the NGUI grid to lay the rows out again.
        mUIGrid.repositionNow = true;
    }

    //点击武器选单时　如下．
    public void TabWeapon()
    {
        // Rows map one to one onto DepotEquipList by index; for example, 3 weapons and 5 children
        // hide rows 3 and 4, then rows 0 to 2 are reactivated and re-initialised.
        List<EquipSaveData> playerEquipmentList = GoodBuy.DepotEquipList;
        int EquipmentListNum = playerEquipmentList.Count;

        //如果有生成新武器，则每次生成一个新武器的时候，其状态都设置为false.
        AddNewItem(EquipmentListNum - transform.childCount);

        for (int i = 0; i < EquipmentListNum; i++)
        {
            //Get the Item name as Equipment
            //set Item name = equipment name 
            GameObject item = transform.GetChild(i).gameObject;
            item.SetActive(true);
            item.name = playerEquipmentList[i].mType.ToString();

            item.GetComponentInChildren<EquipmentGoodsItem>().Init(playerEquipmentList[i]);
        }
    }

    public void TabAccess()
    {
        // Counts accessory types with stock above zero; the SortedDictionary keeps the rows in
        // ascending EqType value order, and row Index takes the Index-th type.
        int accessoryType = 0;

        SortedDictionary<int, string> accessDic = Economic.GetInstance().DepotAccessoryDic;

        SortedDictionary<int, int> accessListDic = new SortedDictionary<int, int>();

        foreach (KeyValuePair<int, string> i in accessDic)
        {
            if (GameWorld.IsAccessory((EqType)i.Key) && Economic.GetInstance().GetAccessoryNum((EqType)i.Key) > 0)
            {
                accessListDic.Add(i.Key, Economic.GetInstance().GetAccessoryNum((EqType)i.Key));
                accessoryType++;
            }
        }

        AddNewItem(accessoryType - transform.childCount);

        int Index = 0;
        foreach (KeyValuePair<int, int> i in accessListDic)
        {
            GameObject go = transform.GetChild(Index).gameObject;
            go.SetActive(true);
            EquipmentGoodsItem egi = go.GetComponent<EquipmentGoodsItem>();

            go.name = ((EqType)i.Key).ToString();
            egi.Init((EqType)i.Key);

            Index++;
        }
    }

    public void TabHat()
    {
        // Same flow as TabAccess, filtered with GameWorld.IsHat instead of IsAccessory.
        int hatType = 0;

        SortedDictionary<int, string> accessDic = Economic.GetInstance().DepotAccessoryDic;

        SortedDictionary<int, int> hatListDic = new SortedDictionary<int, int>();

        //遍历库存表中的配件与帽子．
        foreach (KeyValuePair<int, string> i in accessDic)
        {
            if (GameWorld.IsHat((EqType)i.Key) && Economic.GetInstance().GetAccessoryNum((EqType)i.Key) > 0)
            {
                hatListDic.Add(i.Key, Economic.GetInstance().GetAccessoryNum((EqType)i.Key));
                hatType++;
            }
        }
        AddNewItem(hatType - transform.childCount);

        int Index = 0;

        foreach (KeyValuePair<int, int> i in hatListDic)
        {
            GameObject go = transform.GetChild(Index++).gameObject;
            go.SetActive(true);
            EquipmentGoodsItem egi = go.GetComponent<EquipmentGoodsItem>();

            go.name = ((EqType)i.Key).ToString();
            egi.Init((EqType)i.Key);
        }
    }

    //分解
    public void Disassemble()
    {
        //分解的是武器，装备，饰品
        if (GetInstance().SelectedIsWeapon)
        {
            //分解武器
            if(GetInstance().EquipmentHighLight.EquipObj != null)
            {
                // Passes the negated disassemble value of the weapon as the third argument of
                // Decrease.
                GameWorld.GetInstance().WorldEconomic.Decrease(0, 0, -(GetInstance().EquipmentHighLight.EquipObj.GetDisassembleParam()), true);

                //确定分解发生了不再可以佩戴
                GoodBuy.DepotEquipList.Clear();
                // DepotEquipList is rebuilt from the active rows of the upgrade item container,
                // which leaves out hidden rows. Only then is the disassembled record removed and
                // the list redrawn.
                for (int i = 0; i < UIUpgrade.sInstance.itemContainer.transform.childCount; i++)
                {
                    if (UIUpgrade.sInstance.itemContainer.transform.GetChild(i).gameObject.activeSelf)
                    {
                        GoodBuy.DepotEquipList.Add(UIUpgrade.sInstance.itemContainer.transform.GetChild(i).GetComponentInChildren<EquipmentGoodsItem>().EquipObj);
                    }
                }

                GoodBuy.DepotEquipList.Remove(GetInstance().EquipmentHighLight.EquipObj);
                TabWeapon();  //刷新武器表．
                
            }
            else
            {

                // The surface is captured before the highlight is cleared, since
                // SetEquipmentHighLight(null) nulls EquipmentHighLight. The slot is then emptied
                // with no economy call.
                ZombieDragDropSurface zds = GetInstance().EquipmentHighLight as ZombieDragDropSurface;
                //配饰
                if (zds != null)
                {
                    //分解此时，未购买配饰不扣费，显示配饰空
                    GetInstance().SetEquipmentHighLight(null);
                    zds.SlotItemType = EqType.NONE;
                    zds.SetIcon(EqType.NONE);
                }
                else
                {
                    if (GameWorld.IsAccessory(EquipmentHighLight.Type))
                    {
                        // Stock drops by one and the negated mSellPrice goes to Decrease. The list
                        // is then rebuilt so that a type whose count reaches zero loses its row.
                        Economic.GetInstance().ChangeAccessoryNum(EquipmentHighLight.Type, -1);
                        GameWorld.GetInstance().WorldEconomic.Decrease(-mSellPrice, 0, 0, true);
                        TabAccess();
                    }
                    else
                    {
                        if (GameWorld.IsHat(EquipmentHighLight.Type))
                        {
                            Economic.GetInstance().ChangeHatNum(EquipmentHighLight.Type, -1);
                            GameWorld.GetInstance().WorldEconomic.Decrease(-mSellPrice, 0, 0, true);
                            TabHat();
                        }
                        else
                        {
                            Debug.LogWarning("Wrong type.");
                        }
                    }
                }
            }
            // Whatever kind of item was handled, the panel, both buttons and the highlight are
            // cleared afterwards.
            mSlotEquipment.Hide();
            SellBuuton.SetActive(false);
            UpgradeButton.SetActive(false);
            SetEquipmentHighLight(null);
        } //if IsWeapon
        else if(RoleBase.HighlightRoleItemManage is RoleItemManage)//分解的是兔兔
        {
            //人物清空武器
            GoodBuy.Unequip(RoleBase.HighlightRoleItemManage.mRole);
            // The assistant's weapon and accessory are taken off before the sale, then the tab
            // that is currently checked is redrawn to reflect the change.
            GoodBuy.UnAccess(RoleBase.HighlightRoleItemManage.mRole);
            //升级武器再没有此武器
            
            if (mUIUpgrade.WeaponCheckBox.isChecked)
            {
                TabWeapon();
            }
            else
            {
                if (mUIUpgrade.DecorateCheckBox.isChecked)
                {
                    TabAccess();
                }
                else
                {
                    if (mUIUpgrade.HatCheckBox.isChecked)
                    {
                        TabHat();
                    }
                    else
                    {
                        Debug.LogError("Nothing to tab");
                    }
                }
            }

            // The assistant is sold after the list refresh; its slot object is cleared below.
            GameWorld.GetInstance().SoldAssistant(RoleBase.HighlightRoleItemManage.mRole);

            RoleItemManage rim = RoleBase.HighlightRoleItemManage as RoleItemManage;

            // Casting to object makes == compare references, so only the very same assistant
            // instance in the fighting list is reset.
            foreach (SerializedAssistant i in GameWorld.GetInstance().GetAssistantFightingList())
            {
                if ((object)i == (object)RoleBase.HighlightRoleItemManage.mRole)
                {
                    i.Reset();
                }
            }

            // rim was taken before mRole is cleared. The slot is renamed, sorted as an empty slot
            // and hidden before the grid is repositioned.
            RoleBase.HighlightRoleItemManage.mRole = null;
            RoleBase.HighlightRoleItemManage.gameObject.name = "ItemNull";
            UIAssistantSortID.SetSortID(RoleBase.HighlightRoleItemManage.gameObject, AssistantSortID.EmptySlot, 0);

            rim.gameObject.SetActive(false);
            rim.ExistAssistant.SetActive(false);

            GridManage.GetInstance().reposition();
            PageSwitch.GetInstance().TeamCompare.Hide();

            SellBuuton.SetActive(false);
            UpgradeButton.SetActive(false);

            //清空升级界面的兔兔图标
            UIUpgrade.ClearTitleAssistant();
            // The assistant highlight is cleared last, after every use of HighlightRoleItemManage
            // above.
            RoleBase.HighLightItem(null);
            
        }
    }

    void OnEnable()
    {
        // The tab is picked in the order accessories, hats, weapons, and each needs its checkbox
        // both enabled and checked. Without an upgrade UI instance, only the panel is reset.
        if (UIUpgrade.sInstance)
        {
            if (UIUpgrade.sInstance.DecorateCheckBox.enabled && UIUpgrade.sInstance.DecorateCheckBox.isChecked)
            {
                TabAccess();
            }
            else
            {
                if (UIUpgrade.sInstance.HatCheckBox.enabled && UIUpgrade.sInstance.HatCheckBox.isChecked)
                {
                    TabHat();
                }
                else
                {
                    if (UIUpgrade.sInstance.WeaponCheckBox.enabled && UIUpgrade.sInstance.WeaponCheckBox.isChecked)
                    {

                        TabWeapon();
                    }
                }
            }
        }
        ResetPanel();
    }

    public void DisassembleMessage()
    {
        //分解武器
        if (SelectedIsWeapon)
        {
            // The weapon price comes straight from its record, so this branch expects EquipObj to
            // be non-null.
            if (GameWorld.IsWeapon(EquipmentHighLight.Type))
            {
                UIMessageBox.GetInstance().PopWarningManage.ShowAndPrice(string.Empty, "Message_sellweapon", EquipmentHighLight.EquipObj.GetDisassembleParam().ToString());
            }
            else
            {
                //分解配饰
                if (GameWorld.IsAccessory(EquipmentHighLight.Type))
                {
                    EqProperty aeqToPro = EqProperty.GetDecorate(EquipmentHighLight.Type);
                    if (aeqToPro.coin > 0)
                    {
                        // The sell price is a quarter of the buy price: coin 400 gives 100.
                        // Mithril is first scaled by 100, so mithril 3 gives 300 >> 2 = 75. If
                        // neither value is above zero, mSellPrice keeps its earlier value.
                        mSellPrice = aeqToPro.coin >> 2;
                    }
                    else
                    {
                        if (aeqToPro.mithril > 0)
                        {
                            mSellPrice = (aeqToPro.mithril) * 100;
                            mSellPrice = mSellPrice >> 2;
                        }
                    }

                    UIMessageBox.GetInstance().PopWarningManage.ShowAndPrice(string.Empty, "Message_sellDecorate", mSellPrice.ToString());
                }
                else
                {
                    //分解帽子
                    if (GameWorld.IsHat(EquipmentHighLight.Type))
                    {
                        // Hats are priced from mithril only: mithril 2 gives 200 >> 2 = 50.
                        HatProperty hatToPro = CreatureParameter.GetInstance().GetHatProperty(EquipmentHighLight.Type);

                        mSellPrice = hatToPro.mithril * 100;

                        mSellPrice = mSellPrice >> 2;

                        UIMessageBox.GetInstance().PopWarningManage.ShowAndPrice(string.Empty, "Message_sellDecorate", mSellPrice.ToString());
                    }
                }
            }
        }
        else
        {
            //卖兔兔.OK
            if ((RoleBase.HighlightRoleItemManage != null) && (RoleBase.HighlightRoleItemManage is RoleItemManage))
            {

                // The assistant's price comes from GetDismissMoney using its level and star level.
                int level = RoleBase.HighlightRoleItemManage.mRole.mLevel;
                int starLevel = RoleBase.HighlightRoleItemManage.mRole.mStarsLevel;
           
                string pricestr = (GameWorld.GetInstance().CreatureParam.GetDismissMoney(level, starLevel)).ToString();
  
                UIMessageBox.GetInstance().PopWarningManage.ShowAndPrice(string.Empty, "Message_sellzombie", pricestr);
   
            }
            else
            {
                //预防参数出错
                UIMessageBox.GetInstance().PopWarningManage.Show(string.Empty, "Message_sellPlayer");
            }
        }
        // Disassemble becomes the message box delegate; it reads the selection and the mSellPrice
        // left by this method.
        UIMessageBox.GetInstance().PopWarningManage.mDelegate = Disassemble;
    }


    public void ResetPanel()
    {
        mUIPanel.gameObject.transform.localPosition = Vector3.zero;
        // Restores the scroll panel's offset and clip window, so each time the list is enabled it
        // starts from the same scroll position.
        mUIPanel.clipRange = new Vector4(121.69f, -54.2f, 360f, 197.13f);
    }
}
