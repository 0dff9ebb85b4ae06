/*
 * Serializable loot tables for chests: per chest level, chances for weapon grades, decoration,
 * mithril and ore plus their amounts, and per scene, weights for each weapon class. Each row is a
 * float array indexed by its ColumnName enum, with sColumns holding the matching header strings in
 * the same order. Rewards are picked by rolling a number and walking cumulative sums of the rate
 * columns.
 */
using UnityEngine; 
using System;

/*
 * 
	[启动游戏]
	任务时：按照宝箱等级* 复制关卡战斗配置表，把随机战利品的内容复制到宝箱上面(Chest.cs)，作为宝箱特有的属性。
	通过：赠送玩家随机宝箱中出现装备信息，

	[进入游戏]
	关卡宝箱出现：使用关卡战斗配置表属性，按照战利品的概率，赠送道具，来源:0, 1		 
		 

	[END]（要计算战利品概率，赠送道具，效果等级）
	Chest.cs 计算关卡战斗配置表属性，按照战利品的概率，赠送道具，来源:0, 1
 * 
 
 * */

[System.Serializable]
 public class LootRateInChest { 
 /// <summary>
 /// One row per chest level.
 /// </summary>
 public LootRateInChestLevel[] lootRateInChestList;
 /// <summary>
 /// One row per scene.
 /// </summary>
 public LootRateInEachScene[] lootRateInEachScene;
 } 

[System.Serializable]
 public class LootRateInChestLevel
 {
    /// <summary>
    /// Header strings line up one-to-one with ColumnName, and their count sizes m_LootRate.
    /// </summary>
    public static string[] sColumns = { "等级","低级武器","中级武器","高级武器","饰品","秘银","秘银数量","金钱","矿石几率","矿石数量"
    }; 
	public enum ColumnName
	{
     LEVEL,
     WEAPON_ROOKIE,
     WEAPON_NORMAL,
     WRAPON_MASTER,
     DECORATION,
     MITHRIL,
     MITHRIL_AMOUNT,
     MOVEY,
     ORE_RATE,
     ORE_AMOUNT
	}
    /// <summary>
    /// The rolls below treat the rate columns as percentages out of 100.
    /// </summary>
    public float[] m_LootRate = new float[sColumns.Length];

    public ColumnName GetPoorRewardType ()
    { 
        // Rolls over the full 0 to 100 range, so whatever the four item rates leave over goes to
        // money (MOVEY).
        float rnd = UnityEngine.Random.Range (0f, 100f); 
        Debug.Log ("普通宝箱随机数： " + rnd); 
        return GetRewardType (rnd ); 
    } 
    public ColumnName GetRichRewardType ()
    { 
        // Rolls only within the sum of the four item rates, so the pick falls among weapons and
        // decoration; with all four at 0 the roll is 0 and falls through to MOVEY.
        float rnd = UnityEngine.Random.Range (0, (m_LootRate[(int)ColumnName.WEAPON_ROOKIE] +
                                                  m_LootRate[(int)ColumnName.WEAPON_NORMAL] +
                                                  m_LootRate[(int)ColumnName.WRAPON_MASTER] +
                                                  m_LootRate[(int)ColumnName.DECORATION]));
        Debug.Log ("高级宝箱随机数： " + rnd); 
        return GetRewardType (rnd ); 
    } 
    /// <summary>
    /// Cumulative walk: with rates 20, 10, 5 and 5, rolls below 20 give a rookie weapon, below 30
    /// normal, below 35 master, below 40 decoration, and anything else money.
    /// </summary>
    private ColumnName GetRewardType(float rnd) {
        if ( rnd < m_LootRate[(int)ColumnName.WEAPON_ROOKIE]) {
            return ColumnName.WEAPON_ROOKIE;
        }
        if ( rnd < m_LootRate[(int)ColumnName.WEAPON_ROOKIE] +
		             m_LootRate[(int)ColumnName.WEAPON_NORMAL]) {
            return ColumnName.WEAPON_NORMAL;
        }
        if ( rnd < m_LootRate[(int)ColumnName.WEAPON_ROOKIE] +
		             m_LootRate[(int)ColumnName.WEAPON_NORMAL] +
		             m_LootRate[(int)ColumnName.WRAPON_MASTER]) {
            return ColumnName.WRAPON_MASTER;
        }
        if ( rnd < m_LootRate[(int)ColumnName.WEAPON_ROOKIE] +
		             m_LootRate[(int)ColumnName.WEAPON_NORMAL] +
		             m_LootRate[(int)ColumnName.WRAPON_MASTER] +
		             m_LootRate[(int)ColumnName.DECORATION]) {
            return ColumnName.DECORATION;
        }
        return ColumnName.MOVEY;
    }
	 
	 public bool GetOre() {

        // Integer roll 0 to 99 against the percent, so a rate of 30 passes on 30 of the 100
        // values.
        int rnd = UnityEngine.Random.Range(0, 100);
        
        if (rnd < m_LootRate[(int)ColumnName.ORE_RATE])
        {
            return true;
        }
        
        return false;

    } 

    public bool GetMithril() {

        int rnd = UnityEngine.Random.Range(0, 100);
        
        if (rnd < m_LootRate[(int)ColumnName.MITHRIL])
        {
            return true;
        }
        
        return false;

    }

    public int GetMithrilAmount() {
        // Amount columns are stored as floats and truncated.
        return (int)m_LootRate[(int)ColumnName.MITHRIL_AMOUNT];
    }

    public int GetOreAmount() {
        return (int)m_LootRate[(int)ColumnName.ORE_AMOUNT];
    }
}

[System.Serializable]
 public class LootRateInEachScene
 {
	public static string[] sColumns = {"关卡","剑盾","大剑","双爪","弓","火枪","毒枪","火法杖","牧师书","巫妖骷髅"}; 
	public enum ColumnName
	{ 
	 LEVEL,
	 SWORD_SHIELD,
	 BIG_SWORD,
	 FIST,
	 BOW,
	 GUN,
	 POISON,
	 WAND,
	 BOOK,
	 SKULL,
	 COUNT
	}; 

    /// <summary>
    /// COUNT equals the number of header strings, so the array covers LEVEL through SKULL.
    /// </summary>
    public float[] m_LootRate = new float[sColumns.Length];

    public EqType GetWeaponType ()
    { 
        // Walks the weights for SWORD_SHIELD to SKULL, skipping LEVEL; a roll above their total
        // falls back to SWORD_LV1.
        float rnd = UnityEngine.Random.Range (0f, 100f); 
        Debug.Log ("武器类型随机数： " + rnd); 
        float probAccumulation = 0;
        for (int i = (int)ColumnName.SWORD_SHIELD; i < (int)ColumnName.COUNT; ++i) {
            probAccumulation += m_LootRate[i];
            if ( rnd < probAccumulation ) {
                return ChangeColumnNameToEqType((ColumnName)i);
            }
        }
        return EqType.SWORD_LV1;
    }

	/// <summary>
	/// Maps a column to the LV1 equipment type of that class; LEVEL, COUNT and anything else map to
	/// SWORD_LV1.
	/// </summary>
	public EqType ChangeColumnNameToEqType(ColumnName type)
	{
        switch ( type ) {
            case ColumnName.SWORD_SHIELD:
                return EqType.SWORD_LV1;
            case ColumnName.BIG_SWORD:
    			return EqType.BIG_SWORD_LV1; 
            case ColumnName.FIST:
    			return EqType.FIST_LV1; 
            case ColumnName.BOW:
    			return EqType.BOW_LV1; 
            case ColumnName.GUN:
    			return EqType.GUN_LV1; 
            case ColumnName.POISON:
    			return EqType.POISON_GUN_LV1; 
            case ColumnName.WAND:
    			return EqType.WAND_LV1; 
            case ColumnName.BOOK:
    			return EqType.BOOK_LV1; 
            case ColumnName.SKULL:
    			return EqType.SKULL_LV1; 
            default:
			    return EqType.SWORD_LV1; 
        }
    } 
}
