/*
 * Holds equipment data: EqProperty entries in CreatureParameter's EquipmentSet give each type's
 * base stats, star bonus tables, upgrade steps, prices and level range, while EquipSaveData is the
 * small per-item record of type, level, stars and skill. EquipSaveData keeps no stats of its own;
 * each stat or price query calls sGetEquipProperty, which writes the item's level and stars into
 * the shared entry and then reads from it. Records are saved and sent as an int type followed by
 * three bytes.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Flat accessory record whose type, prices and stat list CopyDataFromAccessory copies into an
/// EqProperty.
/// </summary>
[System.Serializable]
public class EqAccessoryData
{
    public EqType type = EqType.NONE;
	public int coin;
	public int mithril;
	public EqClass[] eqStructList;
}

[System.Serializable]
public class EqClass
{
	public Property type;
	public float parameter;
}

/// <summary>
/// equipment stars data
/// </summary>
[System.Serializable]
public class EqStarsProperty
{
    /// <summary>
    /// Star arrays hold STARS_MAX + 1 = 6 entries so star number 1..5 can index them directly;
    /// GetParam never reads index 0, but GetCostParam and GetDisassembleParam can.
    /// </summary>
    public const int STARS_MAX = 5;
    
	public int[] atk = new int[STARS_MAX + 1];	//int array stars_max +1
	public int[] def = new int[STARS_MAX + 1];
	public int[] hp = new int[STARS_MAX + 1];
	
	public int[] cost = new int[STARS_MAX+1]; 	//need coins
	public int[] sell = new int[STARS_MAX+1]; 	//sell prices
}

/// <summary>
/// equipment property
/// </summary>
[System.Serializable]
public class EqProperty {

    public EqType type = EqType.NONE;
	public int level { get;set; }
	public int stars { get; set; }

	public int coin;
	public int mithril;
	public EqClass[] eqStructList;
	public EqStarsProperty starsModify;
	
	public int hpUpgrade;   //equip improve
	public int atkUpgrade;
	public int defUpgrade;

	public int minLevel; 	//fit level
	public int maxLevel;

    /// <summary>
    /// Shared fallback for unknown types; its stat list is set to an empty array on the first miss,
    /// so GetParam on it returns 0.
    /// </summary>
    static private EqProperty noneEqProperty = new EqProperty(EqType.NONE, 1, 0);
    public EqProperty(EqType mType, int _level = 1, int _starts = 0)
    {
        type = mType;
        level = _level;
        stars = _starts;
    }


    /// <summary>
    /// judge whether is a weapon
    /// </summary>
    /// <returns></returns>
    public bool IsWeapon(){
        return GameWorld.IsWeapon(type);
    }

    /// <summary>
    /// judge whether is an accessory
    /// </summary>
    /// <returns></returns>
    public bool IsAccessory()
    {
        return GameWorld.IsAccessory(type);
    }

    public void CopyDataFromAccessory(EqAccessoryData accessory)
    {
        type = accessory.type;
        coin = accessory.coin;
        mithril = accessory.mithril;
        // Array.Clone makes a new array, but the EqClass objects in it stay shared with the
        // accessory.
        eqStructList = (EqClass[])accessory.eqStructList.Clone();
    }

	/// <summary>
	/// get equipment parameter
	/// </summary>
	/// <param name="propertyType">parameter type</param>
	/// <returns></returns>
    public float GetParam(Property propertyType)
    {
        foreach (EqClass temp in eqStructList)
        {
            if (temp.type == propertyType)
            {
                switch (propertyType)
                {
                    case Property.mBaseAtk:
                        int tmpAdd = 0;
                        for (int i = 0; i < stars; ++i)
                        {
                            tmpAdd += starsModify.atk[i + 1];
                        }
                        return temp.parameter + tmpAdd + (level - 1) * atkUpgrade;
                    case Property.mBaseDef:
                        int tmpDefAdd = 0;
                        for (int i = 0; i < stars; ++i)
                        {
                            tmpDefAdd += starsModify.def[i + 1];
                        }
                        return temp.parameter + tmpDefAdd + (level - 1) * defUpgrade;
                    case Property.mBaseHp:
                        int tmpHpAdd = 0;
                        for (int i = 0; i < stars; ++i)
                        {
                            tmpHpAdd += starsModify.hp[i + 1];
                        }
                        return temp.parameter + tmpHpAdd + (level - 1) * hpUpgrade;
                    default:
                        return temp.parameter;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns the single star bonus at index starsLv, not a running total; other properties return
    /// their base value, and the property must still be listed or 0 comes back.
    /// </summary>
    public float GetParamNextStarImprove(Property propertyType, int starsLv)
    {
        foreach (EqClass temp in eqStructList)
        {
            if (temp.type == propertyType)
            {
                switch (propertyType)
                {
                    case Property.mBaseAtk:
                        return starsModify.atk[starsLv];
                    case Property.mBaseDef:
                        return starsModify.def[starsLv];
                    case Property.mBaseHp:
                        return starsModify.hp[starsLv];
                    default:
                        return temp.parameter;
                }
            }
        }

        return 0;
    }

	/// <summary>
	/// smithy(ore) required
	/// </summary>
	/// <returns></returns>
	public int GetOreCost(){
		// Indexed by level, not stars: levels below 5 read cost[level + 1], so level 1 reads
		// cost[2], and level 5 and up return 0.
		if (level < 5)
			return starsModify.cost[level + 1];
		else
			return 0;
	}

	/// <summary>
	/// sell prices
	/// </summary>
	/// <returns></returns>
	public int GetSellPrice(){
		// Same indexing as GetOreCost, applied to the sell table.
		if (level < 5)
			return starsModify.sell[level + 1];
		else
			return 0;
	}

	/// <summary>
	/// whether 2 types have the same master type
	/// </summary>
    public static bool IsSimilarButNotSame(EqType type1, EqType type2)
	{
		// Integer division groups values by tens, so 12 and 17 match while 9 and 10 do not; equal
		// types also return true.
		return ((int)type1)/10 == ((int)type2)/10;
	}
    public static bool IsLv1(EqType type)
	{
		// Value 0 counts as level one alongside the named LV1 types.
		return (int)type == 0 || type == EqType.BIG_SWORD_LV1 || type == EqType.BOW_LV1 || type == EqType.GUN_LV1 || type == EqType.WAND_LV1 || type == EqType.BOOK_LV1 || type == EqType.FIST_LV1 || type == EqType.POISON_GUN_LV1 || type == EqType.SKULL_LV1;
	}
	
	public static EqType RandomAnAccessory()
	{
		// Unity's integer Random.Range excludes the maximum, so ids run from 200 to 215.
		int id = Random.Range(200, 216);	
        return (EqType)id;
	}
    /// <summary>
    /// static: get equipment property from data base
    /// </summary>
    /// <param name="_type">equipment type</param>
    /// <param name="_level"></param>
    /// <param name="_stars"></param>
    /// <returns>if not found, return none EqProperty</returns>
    static public EqProperty sGetEquipProperty(EqType _type, int _level = 1, int _stars = 0)
    {
        // Returns the shared entry from the set after overwriting its level and stars, so a later
        // lookup of the same type changes what an earlier caller holds.
        foreach (EqProperty temp in CreatureParameter.GetInstance().EquipmentSet)
        {
            if (_type == temp.type)
            {
                temp.level = _level;
                temp.stars = _stars;

                return temp;
            }
        }

        if (noneEqProperty.eqStructList == null)
        {
            noneEqProperty.eqStructList = new EqClass[0];
            noneEqProperty.type = EqType.NONE;
        }
        return noneEqProperty;
    }

    /// <summary>
    /// Same search without touching level or stars; on a miss it returns null rather than the
    /// fallback.
    /// </summary>
    static public EqProperty GetDecorate(EqType _type)
    {
        foreach (EqProperty temp in CreatureParameter.GetInstance().EquipmentSet)
        {
            if (_type == temp.type)
            {
                return temp;
            }
        }

        return null;
    }

    static public EqProperty sGetEquipProperty(EquipSaveData equip)
    {
        return sGetEquipProperty(equip.mType, (int)equip.level, (int)equip.stars);
    }
}

public class EquipSaveData
{
    public EqType mType;
    public byte level;
    public byte stars;
    public ESkillType skill;

    public EquipSaveData(EqType _type, byte _level)
    {
        this.mType = _type;
        this.level = _level;
        this.stars = 0;
        // Types 0..83 draw a random skill from GameWorld's GetRandomInitiativeSkill; all other
        // types get TeamSkillNone.
        if ((int)_type >= 0 && (int)_type <= 83)
            skill = GameWorld.GetInstance().GetRandomInitiativeSkill(mType);
        else
            skill = ESkillType.TeamSkillNone;
    }

    /// <summary>
    /// level and stars keep the byte default of 0 here, unlike Reset, which sets level to 1.
    /// </summary>
    public EquipSaveData()
    {
        mType = EqType.NONE;
        skill = ESkillType.TeamSkillNone;
    }
	

    public float GetParam(Property property)
    {
        return EqProperty.sGetEquipProperty(this).GetParam(property);
    }
    /// <summary>
    /// mithril cost
    /// </summary>
    /// <param name="star"></param>
    /// <returns></returns>
    public int GetCostParam(int star)
    {
        // star indexes the cost table directly, so it must lie in 0..5.
        return EqProperty.sGetEquipProperty(this).starsModify.cost[star];
    }

    /// <summary>
    /// disassemble price
    /// </summary>
    /// <returns></returns>
    public int GetDisassembleParam()
    {
        // Reads the sell table at the current star count.
        return EqProperty.sGetEquipProperty(this).starsModify.sell[stars];
    }

    public float GetParamNextStarImprove(Property propertyType, int starsLv)
    {
        return EqProperty.sGetEquipProperty(this).GetParamNextStarImprove(propertyType, starsLv);
    }

    /// <summary>
    /// Writes 4 + 1 + 1 + 1 = 7 bytes, the size GetUploadDataSize reports; both Read overloads
    /// consume the same order, and skill must fit in a byte.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write((int)mType);
        bw.Write(level);
        bw.Write(stars);
        bw.Write((byte)skill);
    }
    public void UploadData(BytesBuffer bb)
    {
        bb.AddInt((int)mType);
        bb.AddByte(level);
        bb.AddByte(stars);
        bb.AddByte((byte)skill);
    }
    public int GetUploadDataSize()
    {
        return sizeof(int) + sizeof(byte) * 3;
    }
    public void Read(BinaryReader br)
    {
        mType = (EqType)br.ReadInt32();
        level = br.ReadByte();
        stars = br.ReadByte();
        skill = (ESkillType)br.ReadByte();
    }
    public void Read(BytesBuffer bb)
    {
        mType = (EqType)bb.ReadInt();
        level = bb.ReadByte();
        stars = bb.ReadByte();
        skill = (ESkillType)bb.ReadByte();
    }

    /// <summary>
    /// Overwrites this record from another one, whereas Clone returns a new record.
    /// </summary>
    public void DeepCopy(EquipSaveData another)
    {
        mType = another.mType;
        level = another.level;
        stars = another.stars;
        skill = another.skill;
    }
    public EquipSaveData Clone()
    {
        return new EquipSaveData()
        {
            level = this.level,
            mType = this.mType,
            skill = this.skill,
            stars = this.stars
        };
    }
	
	public void Reset(){
		mType = EqType.NONE;
        level = (byte)1;
        stars = (byte)0;
        skill = ESkillType.TeamSkillNone;
	}
	
	public void SetRandomLevel(){
		EqProperty prop = EqProperty.sGetEquipProperty(mType);
        // Integer Random.Range excludes maxLevel unless it equals minLevel; with 3 and 8 the level
        // falls in 3..7 before being clamped to 1..25.
        level = (byte)Mathf.Clamp(Random.Range(prop.minLevel, prop.maxLevel), 1, 25);	   
	}

    public void SetRandomLevelWithPlayer(int playerLevel, int range = 2)
    {
        EqProperty prop = EqProperty.sGetEquipProperty(mType);
        // Picks from playerLevel - range up to playerLevel: player 10 with range 2 gives 8..10.
        // The result is then clamped to the type's min and max and to 1..25, so the byte cast
        // cannot wrap.
        int round = Random.Range(playerLevel - range, playerLevel + 1);
        round = Mathf.Clamp(round, prop.minLevel, prop.maxLevel);
        round = Mathf.Clamp(round, 1, 25);
        level = (byte)(round);
    }
}
