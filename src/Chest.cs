/*
 * Decides and grants what a treasure chest holds, in two stages. Open reads the loot-rate row for
 * the chest level and picks one reward type for a poor chest, or two plus a possible mithril drop
 * for a rich one. It then registers the chest with GameWorld, spawns money and ore pickups unless
 * these are turned off, and shows a summary text at the chest. ApplyReward later turns the stored
 * reward types into equipment or accessories added to GameWorld's chest gains, so it relies on
 * Open having already run.
 */
using UnityEngine;

public class Chest
{
    /// <summary>
    /// Leaves every field at its default so that derived chests, such as the SurvivalChest that
    /// ChestEntity builds, can set up their own state.
    /// </summary>
    protected Chest(){}

    int sceneLevel;
    int chestLevel;
    bool isPoor;
    bool noMoney = false;
    protected GameObject chestGameObject;
    ChestEntity chestEntity;
    LootRateInChestLevel.ColumnName rewardType;
    LootRateInChestLevel.ColumnName rewardTypeRich;
    bool dropMithril = false;
    public string reward;
    
    /// <summary>
    /// _sceneLevel selects the per-scene weapon table in ApplyReward and _chestLevel selects the
    /// loot-rate row in Open. _isPoor false adds a second, rich reward and a possible mithril drop,
    /// and _noMoney skips spawning money and ore.
    /// </summary>
    public Chest(int _sceneLevel, int _chestLevel, GameObject _chestEntity, bool _isPoor = true, bool _noMoney = false)
    {
        sceneLevel = _sceneLevel;
        chestLevel = _chestLevel;
        isPoor = _isPoor;
        noMoney = _noMoney;
        chestGameObject = _chestEntity;
    }

    /// <summary>
    /// Open chest. There are completely reward had decided.
    /// </summary>
    public virtual void Open()
    {
        // chestLevel is used directly as a list index, so the loot table must have an entry at
        // that position.
        LootRateInChestLevel chestLevelLootRate = CreatureParameter.GetInstance().lootRateInChest.lootRateInChestList[chestLevel];
        string displayString = string.Empty;

        if (isPoor)
        {
            // A poor chest rolls one reward. The text reads DROP_1WEAPON unless the roll is money,
            // in which case it stays empty.
            rewardType = chestLevelLootRate.GetPoorRewardType();
            GameWorld.GetInstance().AddChestToList(this);
            
            if(rewardType != LootRateInChestLevel.ColumnName.MOVEY)
            {
                displayString = LocalizationManager.GetInstance().GetString("DROP_1WEAPON");
            }

        }
        else
        {
            // A rich chest rolls both the poor column and a rich column. The text claims two
            // weapons unless the poor roll was money, and then it claims one.
            rewardType = chestLevelLootRate.GetPoorRewardType();
            rewardTypeRich = chestLevelLootRate.GetRichRewardType();

            GameWorld.GetInstance().AddChestToList(this);

            //Mithril
            if (chestLevelLootRate.GetMithril())
            {
                dropMithril = true;
            }

            //Display
            if (rewardType != LootRateInChestLevel.ColumnName.MOVEY)
            {
                displayString = LocalizationManager.GetInstance().GetString("DROP_2WEAPON");
            }
            else
            {
                displayString = LocalizationManager.GetInstance().GetString("DROP_1WEAPON");
            }
            
            //Add Mithril Display
            int rewardNum = 0;
            int mithrilNum = chestLevelLootRate.GetMithrilAmount();
            string mithril = LocalizationManager.GetInstance().GetString("DROP_MITHRIL");
            // rewardNum is nonzero only when mithril drops and its amount is nonzero. For an
            // amount of 3, the {0} in DROP_MITHRIL becomes 3 and that line is appended below the
            // weapon text.
            if(dropMithril == true)
            {
                rewardNum += mithrilNum;
            }

            if (rewardNum != 0)
            {
                mithril = mithril.Replace("{0}", mithrilNum.ToString());
                displayString += "\n" + mithril;
            }
            
        }

        //Add money to player
        if (!noMoney)
        {
            // The money amount is element 7 of the row's m_LootRate, truncated to an int. The 4
            // and 15 are passed to LootManager unchanged.
            int numCache1 = (int)chestLevelLootRate.m_LootRate[7];
            LootManager.GetInstance().sMoneyInChest(numCache1, 4, 15, chestGameObject.transform.position);

            if(chestLevelLootRate.GetOre())
            {
                int amount = chestLevelLootRate.GetOreAmount();
                LootManager.GetInstance().sOreInChest(amount, 15, chestGameObject.transform.position);
            }
        }

        //Display In-Game Text
        HUDManager.GetInstance().DisplayScreen2DText(chestGameObject.transform.position, displayString, HUDManager.EScreen2DText.WEAPON);
    }

    /// <summary>
    /// Apply reward when player kill chest. (in some cases, don't apply after opening)
    /// </summary>
    public virtual void ApplyReward()
    {
        // Rich chests grant both rolled types and then add mithril to the player's scene total.
        // The amount is read again from the table here rather than kept from Open.
        if(isPoor)
        {
            ApplyReward(rewardType);
        }
        else
        {
            ApplyReward(rewardType);
            ApplyReward(rewardTypeRich);
            if(dropMithril)
            {
                int amount = CreatureParameter.GetInstance().lootRateInChest.lootRateInChestList[chestLevel].GetMithrilAmount();
                LocalPlayer.GetInstance().MithrilInScene += amount;
            }
        }

    }

    /// <summary>
    /// The three weapon tiers take the scene's base weapon type and offset it by 0, 1 or 2 in
    /// EqType, so each tier must follow its base in that enum: a base value of 10 gives 10, 11 or
    /// 12. DECORATION grants one random accessory. Any other column, money included, grants nothing
    /// and leaves reward as it was.
    /// </summary>
    private void ApplyReward(LootRateInChestLevel.ColumnName type)
    {
        switch (type)
        {
            case LootRateInChestLevel.ColumnName.WEAPON_ROOKIE:
                EqType weaponType = CreatureParameter.GetInstance().lootRateInChest.lootRateInEachScene[sceneLevel].GetWeaponType();
                reward = weaponType.ToString();
                EquipSaveData rookieEquip = GoodBuy.ObtainEquip(weaponType);
                GameWorld.GetInstance().GainsFromChest.Add(rookieEquip);
                break;
            case LootRateInChestLevel.ColumnName.WEAPON_NORMAL:
                weaponType = (EqType)((int)CreatureParameter.GetInstance().lootRateInChest.lootRateInEachScene[sceneLevel].GetWeaponType() + 1);
                reward = weaponType.ToString();
                EquipSaveData normalEquip = GoodBuy.ObtainEquip(weaponType);
                GameWorld.GetInstance().GainsFromChest.Add(normalEquip);
                break;
            case LootRateInChestLevel.ColumnName.WRAPON_MASTER:
                weaponType = (EqType)((int)CreatureParameter.GetInstance().lootRateInChest.lootRateInEachScene[sceneLevel].GetWeaponType() + 2);
                reward = weaponType.ToString();
                EquipSaveData masterRequip = GoodBuy.ObtainEquip(weaponType);
                GameWorld.GetInstance().GainsFromChest.Add(masterRequip);
                break;
            case LootRateInChestLevel.ColumnName.DECORATION:
                EqType accessoryType = EqProperty.RandomAnAccessory();
                reward = accessoryType.ToString();
                Economic.GetInstance().ChangeAccessoryNum(accessoryType, 1);
                GameWorld.GetInstance().GainsFromChest.Add(new EquipSaveData(accessoryType, 1));
                break;
            default:
                break;
        }
        
        // reward keeps its last value, so a type that grants nothing logs the earlier reward, or
        // null if there was none.
        Debug.Log(reward);
    }

}
