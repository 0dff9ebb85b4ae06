/*
 * Drives an upgrade page with one role's equipment slots, name and model, and an equipment list
 * split into weapon, accessory and hat tabs chosen by three checkboxes. Awake sets the static
 * sInstance, which lets the static methods work on the page. They refresh it from the highlighted
 * RoleBase or from the world's serialized player, clear it, or copy the active list items into
 * GoodBuy.DepotEquipList. A checkbox that becomes checked switches the EquipmentListManage tab,
 * resets its panel and clears its highlight. Only sRefreshAssistant and sRefreshPlayer check for a
 * null sInstance, so the other static members need Awake to have run.
 */
using UnityEngine;
/// <summary>
/// NGUI中的按钮事件接收方法
/// </summary>
public class UIUpgrade : UIPageController
{
    public static UIUpgrade sInstance;

    public GameObject roleUpgradeInfoPanel;
    public GameObject equipListPanel;
    public GameObject equipInfoPanel;
    public GameObject itemContainer;
    public UILabel roleName;
    public ZombieDragDropSurface decorateLeftSlot;
    public ZombieDragDropSurface weaponSlot;
    public ZombieDragDropSurface decorateRightSlot;
    public ZombieDragDropSurface HatSlot;
    public UIAssistantPos assistantPos;

    public UICheckbox WeaponCheckBox;
    public UICheckbox DecorateCheckBox;
    public UICheckbox HatCheckBox;
   

    void Awake()
    {
        sInstance = this;
    }

    void OnActivate(bool isChecked)
    {
        // When the box becomes checked, the first checked box in the order weapon, accessory, hat
        // picks the tab. In every such case the panel is then reset and its highlight cleared.
        if (isChecked)
        {
            if (WeaponCheckBox.isChecked)
            {
                EquipmentListManage.GetInstance().TabWeapon();
            }
            else if (DecorateCheckBox.isChecked)
            {
                EquipmentListManage.GetInstance().TabAccess();
            }

            else if (HatCheckBox.isChecked)
            {
                EquipmentListManage.GetInstance().TabHat();
            }

            EquipmentListManage.GetInstance().ResetPanel();
            EquipmentListManage.GetInstance().SetEquipmentHighLight(null);
        }
        else
        {
            // When a box becomes unchecked, the list is saved only if UICheckbox.current is the
            // weapon checkbox.
            if (UICheckbox.current == WeaponCheckBox)
                SaveWeapon();
        }
    }


    private GameObject GetSelectItem()
    {
        // Returns the first child of itemContainer whose UICheckbox is checked, or null if none
        // is. Every child needs a UICheckbox, or the isChecked access throws.
        Transform child = itemContainer.transform;
        for (int i = 0; i < child.childCount; ++i)
        {
            UICheckbox check = child.GetChild(i).GetComponent<UICheckbox>();
            if (check.isChecked)
            {
                return child.GetChild(i).gameObject;
            }
        }

        return null;
    }

    private void RefreshAssistant()
    {
        RoleBase roleBase = RoleBase.HighlightRoleItemManage;
        // Does nothing when no RoleBase is highlighted. The model is reloaded only while RoleObj
        // exists and is active in the hierarchy.
        if (null != roleBase)
        {
            if (null != RoleObj && RoleObj.activeInHierarchy)
                LoadPrefab(roleBase.mRole, roleBase.mRole.mLevel, roleBase.mRole.isReadyToFight); // 更新状态

            UnitEquipment equipments = roleBase.mRole.mEquipments;
            weaponSlot.SetIcon(equipments.mWeapon.mType);
            // The weapon icon's scale is set to 55 x 55 after SetIcon. Accessory slots 0, 1 and 2
            // fill the left decoration, the right decoration and the hat.
            weaponSlot.Icon.gameObject.transform.localScale = new Vector3(55, 55, 0);
            decorateLeftSlot.SetIcon(equipments.mAccessory[0]);
            decorateRightSlot.SetIcon(equipments.mAccessory[1]);
            HatSlot.SetIcon(equipments.mAccessory[2]);

            roleName.text = roleBase.mRole.mName;

            // The list highlight is cleared only when it points at a ZombieDragDropSurface slot.
            if (EquipmentListManage.GetInstance().EquipmentHighLight is ZombieDragDropSurface)
            {
                EquipmentListManage.GetInstance().SetEquipmentHighLight(null);
            }
        }
    }

    /// <summary>
    /// 清理UIupgrade界面的英雄信息。
    /// </summary>
    public static void ClearTitleAssistant()
    {
        // Every slot is set to EqType.NONE. The model is removed through DeleTitleRole, which
        // takes the first child under assistantPos.
        sInstance.weaponSlot.SetIcon(EqType.NONE);
        sInstance.decorateLeftSlot.SetIcon(EqType.NONE);
        sInstance.decorateRightSlot.SetIcon(EqType.NONE);
        sInstance.HatSlot.SetIcon(EqType.NONE);
        sInstance.assistantPos.DeleTitleRole();
        sInstance.roleName.text = string.Empty;
    }

    public static void sRefreshAssistant()
    {
        if (null != sInstance)
        {
            sInstance.RefreshAssistant();
        }
    }

    public static void sRefreshPlayer(SerializedPlayer player)
    {
        if (null != sInstance)
        {
            sInstance.RefreshPlayer();
        }
    }

    private void RefreshPlayer()
    {
        // The player comes from GameWorld.GetSerializedPlayer, and nothing happens when that
        // returns null.
        SerializedPlayer player=GameWorld.GetInstance().GetSerializedPlayer();
        if (player != null)
        {
        	LoadPrefab(player, player.mLevel, true); // 更新状态

            UnitEquipment equipments = player.mEquipments;
            // The weapon slot gets the fixed sprite "unequip_bk" at pixel-perfect size and is made
            // active, instead of using SetIcon.
            weaponSlot.Icon.spriteName = "unequip_bk";
            weaponSlot.Icon.MakePixelPerfect();
            weaponSlot.Icon.gameObject.SetActive(true);
            decorateLeftSlot.SetIcon(equipments.mAccessory[0]);
            decorateRightSlot.SetIcon(equipments.mAccessory[1]);
            HatSlot.SetIcon(equipments.mAccessory[2]);
            // Here mName is passed through LocalizationManager as a key, whereas RefreshAssistant
            // shows mRole.mName as it is.
            roleName.text = LocalizationManager.GetInstance().GetString(player.mName);

        }
    }

    public static void SaveWeapon()
    {
        // Rebuilds DepotEquipList from scratch: it is cleared, then filled with the EquipObj of
        // each active itemContainer child in child order. Inactive children are skipped. Each
        // active child needs an EquipmentGoodsItem in its hierarchy, or the EquipObj access
        // throws.
        GoodBuy.DepotEquipList.Clear();
        for (int i = 0; i < sInstance.itemContainer.transform.childCount; ++i)
        {
            if (sInstance.itemContainer.transform.GetChild(i).gameObject.activeSelf)
             GoodBuy.DepotEquipList.Add(sInstance.itemContainer.transform.GetChild(i).GetComponentInChildren<EquipmentGoodsItem>().EquipObj);
        }
    }

    public static void Hide()
    {
        // Does the same rebuild as SaveWeapon, but only while the weapon tab is checked; otherwise
        // DepotEquipList is left as it was.
        if (sInstance.WeaponCheckBox.isChecked)
        {
            GoodBuy.DepotEquipList.Clear();
            for (int i = 0; i < sInstance.itemContainer.transform.childCount; ++i)
            {
                if (sInstance.itemContainer.transform.GetChild(i).gameObject.activeSelf)
                    GoodBuy.DepotEquipList.Add(sInstance.itemContainer.transform.GetChild(i).GetComponentInChildren<EquipmentGoodsItem>().EquipObj);
            }
        }
    }

    public void ShowTab(EqType type)
    {
        // Setting an unchecked box leaves the tab switch to the checkbox's own change handling. A
        // box that is already checked does not change, so its tab is switched here directly.
        if (GameWorld.IsWeapon(type))
        {
            if (!WeaponCheckBox.isChecked)
                WeaponCheckBox.isChecked = true;
            else
                EquipmentListManage.GetInstance().TabWeapon();
        }
        else if (GameWorld.IsAccessory(type))
        {
            if (!DecorateCheckBox.isChecked)
                DecorateCheckBox.isChecked = true;
            else
                EquipmentListManage.GetInstance().TabAccess();
        }
        else if (GameWorld.IsHat(type))
        {
            if (!HatCheckBox.isChecked)
                HatCheckBox.isChecked = true;
            else
                EquipmentListManage.GetInstance().TabHat();
        }
        else
        {
            // A type that is none of weapon, accessory or hat only logs an error and leaves the
            // tabs as they are.
            Debug.LogError("ShowTab  " + type + " Wrong.");
        }
    }
}
