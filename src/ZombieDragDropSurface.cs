/*
 * Handles one equipment slot (weapon, left or right accessory, or hat) of the highlighted role,
 * both as a drag source and as a drop target. Slot contents are read and written directly on the
 * static mRole, so every slot and ZombieDragDropItem act on the same role data. A press or drag
 * lifts the slot's item into EquipmentCursor and hides the icon. Release runs Drop, which uses
 * where the cursor lands to swap or move the item between slots, trade a weapon with a list item,
 * or clear the slot. ZombieDragDropItem.Drop calls CanDrop and SetIcon here for drops in the other
 * direction.
 */
using System;
using UnityEngine;


public class ZombieDragDropSurface : EquipBaseItem
{
    bool mIsDragging;
    public EqSlotType mEqSlotType;
    public UISprite Icon;
    public Color DisableColorTint;
    public UIAtlas mUIAtlas;
    UISlicedSprite mSprite;

    /// <summary>
    /// The weapon slot reads the weapon's type. Other slots read mAccessory at the slot's enum
    /// value minus one; for example, a slot whose value is 2 reads mAccessory[1]. The setter always
    /// writes into mAccessory.
    /// </summary>
    public EqType SlotItemType
    {
        get
        {
            if (mEqSlotType == EqSlotType.EqSlotWeapon)
            {
                return mRole.mEquipments.mWeapon.mType;
            }
            else
            {
                return mRole.mEquipments.mAccessory[(int)mEqSlotType-1];
            }            
        }
        set
        {
            mRole.mEquipments.mAccessory[(int)mEqSlotType-1] = value;
        }
    }

    /// <summary>
    /// Routes the base class's Type through SlotItemType, so base-class code reads and changes the
    /// role's data directly.
    /// </summary>
    public override EqType Type
    {
        get
        {
            return SlotItemType;
        }
        set
        {
            SlotItemType = value;
        }
    }

    /// <summary>
    /// Gives the highlighted entry's role, falling back to GameWorld's serialized player when that
    /// entry has no role. It is null when nothing is highlighted.
    /// </summary>
    public static SerializedRole mRole
    {
        get
        {
            if((RoleBase.HighlightRoleItemManage) != null)
            {
                if (RoleBase.HighlightRoleItemManage.mRole != null)
                {
                    return RoleBase.HighlightRoleItemManage.mRole;
                }
                else
                {
                    return GameWorld.GetInstance().GetSerializedPlayer();
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Unlike mRole, this goes straight to HighlightRoleItemManage.mRole with no null checks and no
    /// player fallback, so callers need a highlighted entry that has a role.
    /// </summary>
    public EquipSaveData mWeapon
    {
        get
        {
            return RoleBase.HighlightRoleItemManage.mRole.mEquipments.mWeapon;
        }
    }


    void Start()
    {
    }



    /// <summary>
    /// For the weapon slot, weapon needs a type in the role's range (IsWeaponMatch) and a level no
    /// higher than the role's, with a tip shown on each failure. Accessory slots need an accessory
    /// type the role may use, and the hat slot only needs a hat type. Every other case, including a
    /// null weapon or role on the weapon slot, returns false.
    /// </summary>
    public bool CanDrop(EquipSaveData weapon, EqType accessType)
    {
        if (mEqSlotType == EqSlotType.EqSlotWeapon)
        {
            if (weapon != null && mRole!= null)
            {
                if (IsWeaponMatch(weapon.mType, (ECreatureType)mRole.mType))
                {
                    if (mRole.mLevel >= weapon.level)
                    {
                
                        return true;
                    }
                    else
                    {
                        UIMessageBox.GetInstance().PopWarningManage.ShowTip("Message_weaponlevel");
                        return false;
                    }
                }
                else
                    UIMessageBox.GetInstance().PopWarningManage.ShowTip("Message_weaponclass");

                return false;
            }
        }
        else if (mEqSlotType == EqSlotType.EqSlotAccessoriesLeft || mEqSlotType == EqSlotType.EqSlotAccessoriesRight)
        {
            if (GameWorld.IsAccessory(accessType))
            {
                // With no role, the class check is skipped and any accessory is accepted.
                if (mRole != null) if (!ZombieUITool.IsAccessMatch(accessType, (ECreatureType)mRole.mType)) return false;

                return true;
            }
        }
        else if (mEqSlotType == EqSlotType.EqSlotHat)
        {
            if (GameWorld.IsHat(accessType))
            {
                return true;
            }
        }

        
        return false;
    }

    /// <summary>
    /// Matches by category only, ignoring the role: weapons fit the weapon slot, accessories fit
    /// either accessory slot, and hats fit the hat slot. A type in none of these categories logs an
    /// error and returns false.
    /// </summary>
    public bool CanDropSimple(EqType type, EqSlotType slotType)
    {
        if (GameWorld.IsWeapon(type))
        {
            return slotType == EqSlotType.EqSlotWeapon;
        }
        else if (GameWorld.IsAccessory(type))
        {
            return slotType == EqSlotType.EqSlotAccessoriesLeft ||
                slotType == EqSlotType.EqSlotAccessoriesRight;
        }
        else if (GameWorld.IsHat(type))
        {
            return slotType == EqSlotType.EqSlotHat;
        }

        Debug.LogError("wrong ");
        return false;
    }

    /// <summary>
    /// Lifts the slot's item into the cursor on the first drag event. mIsDragging blocks repeats
    /// until OnPress or Drop clears it. Empty slots are never lifted, and the weapon slot can be
    /// dragged only for an assistant.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (RoleBase.HighlightRoleItemManage != null)
        {
            if (mEqSlotType != EqSlotType.EqSlotWeapon)
            {
                if (!mIsDragging && SlotItemType != EqType.NONE)
                {
                    EquipmentCursor.SetCursor(mUIAtlas, Icon.spriteName, SlotItemType);
                    SetIcon(EqType.NONE);
                    mIsDragging = true;
                }
            }
            else if (RoleBase.HighlightRoleItemManage.mRole is SerializedAssistant)
            {
                if (!mIsDragging && mWeapon.mType != EqType.NONE)
                {
                    EquipmentCursor.SetCursor(mUIAtlas, Icon.spriteName, mWeapon.mType);
                    SetIcon(EqType.NONE);
                    mIsDragging = true;
                }
            }
        }
    }


    void OnPress(bool isPressed)
    {
        // Weapon slots of a player role ignore presses (PlayerWeanponReturn). The cursor is set on
        // both press and release, so an item is on the cursor when Drop runs at release.
        if (enabled&& RoleBase.HighlightRoleItemManage != null &&!PlayerWeanponReturn())
        {
            if (mEqSlotType != EqSlotType.EqSlotWeapon)
            {
                if (SlotItemType != EqType.NONE)
                {
                    EquipmentCursor.SetCursor(mUIAtlas, Icon.spriteName, SlotItemType);
                    SetIcon(EqType.NONE);
                }
            }
            else if (RoleBase.HighlightRoleItemManage.mRole is SerializedAssistant)
            {
                EquipmentCursor.SetCursor(mUIAtlas, Icon.spriteName, mWeapon.mType);
                SetIcon(EqType.NONE);
            }

            // Cleared on press as well, so a new drag can lift the item again.
            mIsDragging = false;
            if (!isPressed)
            {
                Drop();
            }
        }
    }

    /// <summary>
    /// Highlights the slot in the equipment list and sets SelectedIsWeapon. For an assistant, the
    /// weapon slot first copies its weapon into EquipObj. For other roles, the weapon slot does
    /// nothing. Empty accessory slots are never highlighted.
    /// </summary>
    public void OnClick()
    {
        if (RoleBase.HighlightRoleItemManage != null)
        {
            if (RoleBase.HighlightRoleItemManage.mRole is SerializedAssistant)
            {
                if (mEqSlotType == EqSlotType.EqSlotWeapon)
                {
                    EquipObj = mWeapon;
                    EquipmentListManage.GetInstance().SetEquipmentHighLight(this);
                }
                else
                {
                    if(SlotItemType != EqType.NONE)
                    EquipmentListManage.GetInstance().SetEquipmentHighLight(this);
                }

                EquipmentListManage.GetInstance().SelectedIsWeapon = true;

            }
            else
            {
                if (mEqSlotType != EqSlotType.EqSlotWeapon)
                {
                    if (SlotItemType != EqType.NONE)
                        EquipmentListManage.GetInstance().SetEquipmentHighLight(this);
                    EquipmentListManage.GetInstance().SelectedIsWeapon = true;
                }
            }
        }
    }

    /// <summary>
    /// The outcome depends on UICamera.hoveredObject at release, which may be another slot, a list
    /// item, or nothing.
    /// </summary>
    void Drop()
    {
        GameObject hovered = UICamera.hoveredObject;
        ZombieDragDropSurface surface = (hovered != null) ? hovered.GetComponent<ZombieDragDropSurface>() : null;
        ZombieDragDropItem qube = (hovered != null) ? hovered.GetComponent<ZombieDragDropItem>() : null;

        // The weapon slot only trades with a list item that holds a weapon. Every other path
        // redraws the icon from the role's current weapon and clears the cursor.
        if (mEqSlotType == EqSlotType.EqSlotWeapon)
        {
            if (qube != null)
            {
                if (qube.GoodsItemManage.EquipObj != null)
                {
                    // EqType.NONE is passed because the weapon-slot check ignores accessType.
                    if (CanDrop(qube.GoodsItemManage.EquipObj, EqType.NONE))
                    {
                        // The clone is taken before EquipAWeapon so the old weapon survives and
                        // can be handed to the list item.
                        EquipSaveData tempE =  mWeapon.Clone();
                        RoleBase.HighlightRoleItemManage.mRole.mEquipments.EquipAWeapon(qube.GoodsItemManage.EquipObj);
                        qube.GoodsItemManage.EquipObj = tempE;     

                        qube.SetIcon(tempE.mType);
                        SetIcon(mWeapon.mType);

                        EquipmentCursor.ClearCursor();
                        AudioManager.GetInstance().PlaySound(ESoundName.sound_equipment);

                        EquipmentListManage.GetInstance().SetEquipmentHighLight(qube.GoodsItemManage);
                    }
                    else
                    {
                        SetIcon(mWeapon.mType);
                        EquipmentCursor.ClearCursor();
                    }
                }
                else
                {
                    SetIcon(mWeapon.mType);
                    EquipmentCursor.ClearCursor();
                }
            }
            else
            {
                SetIcon(mWeapon.mType);
                EquipmentCursor.ClearCursor();
            }
        }
        else
        {
            // An empty accessory or hat slot has nothing to drop, so only the flag reset below
            // runs.
            if (SlotItemType != EqType.NONE)
            {

                if (surface != null)
                {
                    // A slot of the wrong category, such as a hat dropped on an accessory slot,
                    // gets the item back and returns early.
                    if (!CanDropSimple(SlotItemType, surface.mEqSlotType))
                    {
                        SetIcon(SlotItemType);
                        EquipmentCursor.ClearCursor();

                        return;
                    }


                    // Same slot type as the target: if the cursor sprite is within 1.03 of this
                    // slot, the item is put back. Otherwise the accessory is removed from the role
                    // and a TeamCompare view is refreshed.
                    if (surface.mEqSlotType == mEqSlotType)
                    {
                        Vector3 offset = EquipmentCursor.mInstance.GetSpritePostion() - transform.position;
                        if (offset.magnitude < 1.03F)
                        {
                            SetIcon(SlotItemType);
                            EquipmentCursor.ClearCursor();
                        }
                        else
                        {
                            mRole.mEquipments.EquipAnAccessory(EqType.NONE, (int)mEqSlotType-1);
                            ShowTab();
                            EquipmentCursor.ClearCursor();
                            EquipmentListManage.GetInstance().SetEquipmentHighLight(null);

                            if (RoleBase.HighlightRoleItemManage is PlayerInAssistantQueue)
                            {
                                PageSwitch.GetInstance().TeamCompare.ShowPlayer ();

                            }
                            else
                            {
                                PageSwitch.GetInstance().TeamCompare.Show();
                            }


                        }
                    }
                    else if (surface.SlotItemType != EqType.NONE
                        && Vector3.Distance(EquipmentCursor.mInstance.GetSpritePostion(), surface.transform.position) < 1.022F)
                    {
                        // Target occupied and cursor within 1.022 of it: the two mAccessory
                        // entries are exchanged through tempE, then both icons are redrawn from
                        // the new values.
                        EqType tempE = mRole.mEquipments.mAccessory[(int)mEqSlotType-1];
                        mRole.mEquipments.mAccessory[(int)mEqSlotType-1] = mRole.mEquipments.mAccessory[(int)surface.mEqSlotType-1];
                        mRole.mEquipments.mAccessory[(int)surface.mEqSlotType-1] = tempE;

                        SetIcon(SlotItemType);
                        surface.SetIcon(surface.SlotItemType);

                        EquipmentCursor.ClearCursor();
                        EquipmentListManage.GetInstance().SetEquipmentHighLight(surface);
                    }
                    else if (surface.SlotItemType == EqType.NONE 
                        && Vector3.Distance(EquipmentCursor.mInstance.GetSpritePostion(), surface.transform.position) < 1.022F)
                    {
                        // Target empty: the type moves over and the source entry becomes NONE.
                        // This slot's icon stays hidden from the lift.
                        mRole.mEquipments.mAccessory[(int)surface.mEqSlotType-1] = mRole.mEquipments.mAccessory[(int)mEqSlotType-1];
                        mRole.mEquipments.mAccessory[(int)mEqSlotType-1] = EqType.NONE;

                        surface.SetIcon(surface.SlotItemType);

                        EquipmentCursor.ClearCursor();
                        EquipmentListManage.GetInstance().SetEquipmentHighLight(surface);
                    }
                    else
                    {
                        // Cursor not close enough to the target: the item is unequipped, as when
                        // it is dropped on empty space.
                        mRole.mEquipments.EquipAnAccessory(EqType.NONE, (int)mEqSlotType-1);
                       ShowTab();
                        EquipmentCursor.ClearCursor();
                        EquipmentListManage.GetInstance().SetEquipmentHighLight(null);
                    }


                }
                else if (qube != null && !GameWorld.IsWeapon(qube.GoodsItemManage.Type) 
                    && ZombieUITool.IsAccessMatch(qube.GoodsItemManage.Type, (ECreatureType)mRole.mType)
                    && CanDropSimple(qube.GoodsItemManage.Type, mEqSlotType)
                    && Vector3.Distance(qube.transform.position, EquipmentCursor.mInstance.GetEquipmentCursorPosition()) < 1.022F)
                {
                    // Dropping onto a list item replaces this slot's type with that item's type.
                    // This requires that the type is not a weapon, the role may use it, it fits
                    // this slot, and the item lies within 1.022 of the cursor.
                    mRole.mEquipments.EquipAnAccessory(qube.GoodsItemManage.Type, (int)mEqSlotType-1);
                    SetIcon(qube.GoodsItemManage.Type);
                    ShowTab();

                    EquipmentListManage.GetInstance().SetEquipmentHighLight(qube.GoodsItemManage);
                    EquipmentCursor.ClearCursor();
                }
                else
                {
                    // Dropped anywhere else, the slot is emptied and the upgrade tab for its
                    // category is shown.
                    mRole.mEquipments.EquipAnAccessory(EqType.NONE, (int)mEqSlotType-1);
                    ShowTab();
                    EquipmentCursor.ClearCursor();
                    EquipmentListManage.GetInstance().SetEquipmentHighLight(null);
                }
            }
        }


        mIsDragging = false;
    }


    /// <summary>
    /// Clears the list highlight and leaves the slot's contents unchanged.
    /// </summary>
    public void HideSlotShow()
    {
        EquipmentListManage.GetInstance().SetEquipmentHighLight(null);
    }

    /// <summary>
    /// Only the weapon slot is tinted: DisableColorTint for the player creature type, white for any
    /// other.
    /// </summary>
    void UpdateIcon(ECreatureType type)
    {
        if (mEqSlotType == EqSlotType.EqSlotWeapon)
        {
            if (type == ECreatureType.PLAYER)
            {
                mSprite.color = DisableColorTint;
            }
            else
            {
                mSprite.color = Color.white;

            }
        }
    }
    /// <summary>
    /// Each zombie class owns a band of ten EqType values, except LICH_ZOMBIE, which takes 80 to
    /// 199. For example, type 15 fits only SLAYER_ZOMBIE. PLAYER and unlisted classes never match,
    /// and non-weapon slots always fail.
    /// </summary>
    bool IsWeaponMatch(EqType type, ECreatureType creatureType)
    {
        switch(creatureType)
        {
            case ECreatureType.PLAYER:
                return false;
            case ECreatureType.SOLDIER_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= 0 && type < (EqType)10;
            case ECreatureType.SLAYER_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= (EqType)10 && type < (EqType)20;
            case ECreatureType.ZEALOT_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= (EqType)20 && type < (EqType)30;
            case ECreatureType.ARCHER_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= (EqType)30 && type < (EqType)40;
            case ECreatureType.RIFLEMAN_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= (EqType)40 && type < (EqType)50;
            case ECreatureType.POISONSAC_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= (EqType)50 && type < (EqType)60;
            case ECreatureType.FIREMAGE_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= (EqType)60 && type < (EqType)70;
            case ECreatureType.PRIEST_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon &&  type >= (EqType)70 && type < (EqType)80;
            case ECreatureType.LICH_ZOMBIE:
                return mEqSlotType == EqSlotType.EqSlotWeapon && type >= (EqType)80 && type < (EqType)200;
            default:
                return false;
        }
    }

    /// <summary>
    /// True only for the weapon slot while mRole is a SerializedPlayer. OnPress uses this to ignore
    /// that slot.
    /// </summary>
    public bool PlayerWeanponReturn()
    {
        //设置玩家的武器不显示
        if (mRole != null && mRole is SerializedPlayer && mEqSlotType == EqSlotType.EqSlotWeapon)
        {
            return true;
         
        }
        return false;
    }

    /// <summary>
    /// Unlike ZombieDragDropItem.SetIcon, NONE hides the icon's GameObject and keeps the sprite
    /// name. This lets OnPress still pass that name to the cursor on release.
    /// </summary>
    public void SetIcon(EqType type)
    {
        if (type != EqType.NONE)
        {
            Icon.spriteName = GameWorld.GetIcon(type);
            Icon.gameObject.SetActive(true);
        }
        else
        {
            Icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the upgrade tab for the slot's category by passing one representative type. Both
    /// accessory slots share the same tab.
    /// </summary>
    void ShowTab()
    {
        switch (mEqSlotType)
        {
            case EqSlotType.EqSlotWeapon:
                UIUpgrade.sInstance.ShowTab(EqType.BIG_SWORD_LV1);
                break;
            case EqSlotType.EqSlotAccessoriesLeft:
                UIUpgrade.sInstance.ShowTab(EqType.BRONZE_LV1);
                break;
            case EqSlotType.EqSlotAccessoriesRight:
                UIUpgrade.sInstance.ShowTab(EqType.BRONZE_LV1);
                break;
            case EqSlotType.EqSlotHat:
                UIUpgrade.sInstance.ShowTab(EqType.horn);
                break;
             
            default:
                Debug.LogError("EqSlotType wrong.");
                break;
        }
    }
}
