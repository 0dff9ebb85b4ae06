/*
 * Holds one unit's weapon and three accessory slots and turns their property parameters into
 * gameplay modifiers. Most queries go through GetParamFromAllEquipment, which sums one property
 * over the weapon and the first two accessory slots; callers add the sum to 1 to form rates for
 * experience, damage and range. Init must run after accessories are set so the idle-regeneration
 * timings are read. Equip calls also move items in and out of the Economic inventory, and Write
 * and Read serialize the same fields in the same order.
 */
using System;
using UnityEngine;

public class UnitEquipment
{
    public delegate int HpAtkDefdelegate(int level);

    /// <summary>
    /// Sizes the accessory array and the save loops, so changing it changes the save format.
    /// </summary>
    public const int MAX_NUM = 3;

    public EquipSaveData mWeapon = new EquipSaveData();

    public EqType[] mAccessory = new EqType[MAX_NUM] {  EqType.NONE, 
													EqType.NONE, 
													EqType.NONE };

    /// <summary>
    /// Time of the last equipment heal; zero until the first one.
    /// </summary>
    float intervalTime = 0;

    float mIdleTime;
    float mIntervalTime;

    public UnitEquipment()
    {
        
    }

    public void Init()
    {
        // Reads each equipped accessory at level 1. If several define idle or interval time, the
        // last slot wins.
        foreach (EqType type in mAccessory)
        {
            if (type == EqType.NONE)
            {
                continue;
            }

            EqProperty ep = EqProperty.sGetEquipProperty(type, 1);
            if (ep != null && ep.eqStructList != null)
            {
                foreach (EqClass eq in ep.eqStructList)
                {
                    if (eq.type == Property.mIdleTime)
                    {
                        mIdleTime = eq.parameter;
                    }
                    if (eq.type == Property.mIntervalTime)
                    {
                        mIntervalTime = eq.parameter;
                    }
                }
            }
        }
    }

    public void InitWeapon(ECreatureType creatureType, int lv)
    {
        mWeapon.mType = GameWorld.GetWeaponType(creatureType);
        mWeapon.level = (Byte)lv;
        mWeapon.stars = 0;

        GameWorld world = GameWorld.GetInstance();
        mWeapon.skill = world.GetRandomInitiativeSkill(creatureType);
    }

    public EquipSaveData EquipAWeapon(EquipSaveData equip)
    {
        RoleBase.HighlightRoleItemManage.ChangeWeapon(equip.mType);
        mWeapon = equip;
        return equip;
    }

    public void EquipAnAccessory(EqType type, int index)
    {
        // The old item goes back to inventory and the new one is taken out, so passing NONE just
        // unequips. index must be below MAX_NUM.
        if (mAccessory[index] != EqType.NONE)
        {
            Economic.GetInstance().ChangeAccessoryNum(mAccessory[index], 1);
        }
        if (type != EqType.NONE)
        {
            Economic.GetInstance().ChangeAccessoryNum(type, -1);
        }
        mAccessory[index] = type;

        // Hat visuals on the role and the assistant are updated when a hat is equipped, and NONE
        // is passed to ChangeHat for any unequip in any slot.
        if (GameWorld.IsHat(type) || type == EqType.NONE)
        {
            GameWorld.ChangeHat(RoleBase.HighlightRoleItemManage.RoleObj, type);
            GameWorld.ChangeHat(RoleBase.HighlightRoleItemManage.assistantPos, type);
        }
    }

    public int GetWeaponLevel()
    {
        // Derived from the weapon type's number, not from mWeapon.level. Example: a type value of
        // 23 gives 23 % 10 + 1 = 4.
        return ((int)(mWeapon.mType)) % 10 + 1;
    }

    public ESkillType GetWeaponSkill()
    {
        return mWeapon.skill;
    }

    public EqType GetWeaponType()
    {
        return mWeapon.mType;
    }

    public int GetWeaponStar()
    {
        return mWeapon.stars;
    }

    public EqType GetHatType()
    {
        // Slot 2 is the hat slot, which GetParamFromAllEquipment leaves out of its sum.
        return mAccessory[2];
    }


    public float EquipmentedExperience(float exper)
    {
        float expUp = GetParamFromAllEquipment(Property.mExp);
        return exper * (1 + expUp);
    }

    // the higher, the easier to be killed
    // 1 is normal, higher than 1  is more heart pain, lower than 1 is bless
    public float EquipmentDecreaseHp(float DamageRate, DamageProperty dp)
    {
        // Example: equipment summing to 0.2 skillDamage returns 1.2 for skill hits; other hits use
        // normalDamage instead.
        if (dp.IsSkill())
        {
            float Defence_Rate = 1;
            //increase damage rate without changing Damage value in the damage map
            Defence_Rate += GetParamFromAllEquipment(Property.skillDamage);
            return Defence_Rate;
        }
        else
        {
            float Defence_Rate = 1;
            //increase damage rate without changing Damage value in the damage map
            Defence_Rate += GetParamFromAllEquipment(Property.normalDamage);
            return Defence_Rate;
        }
    }

    public float EquipmentIncreaseRangeRate()
    {
        float IncreaseRange_Rate = 0f;
        IncreaseRange_Rate += GetParamFromAllEquipment(Property.increaseRange);
        // Example: a 0.1 range bonus gives 1.1.
        return 1f + IncreaseRange_Rate;
    }

    public void EquipmentIncreaseHp(GameUnit gameunit)
    {
        // A zero interval, including the case where no accessory defines one, turns regeneration
        // off.
        if (mIntervalTime == 0)
        {
            return;
        }
        // Heals only after the unit has stayed in its current state longer than the idle time and
        // the interval has passed since the last heal; the timer resets only when a heal happens.
        // Example: MaxHp 500 with rate 0.02 heals 10, truncated to int.
        if (Time.time - gameunit.StateStartTime > mIdleTime
            && Time.time - intervalTime > mIntervalTime)
        {
            if (gameunit.Hp < gameunit.MaxHp)
            {
                float hp_restore__time_rate = GetParamFromAllEquipment(Property.autoIncreaseHp);
                intervalTime = Time.time;
                int delta = (int)(gameunit.MaxHp * hp_restore__time_rate);
                gameunit.FixedIncreaseHP(delta, -1);
            }
        }
    }
    public void EquipmentIncreaseChain(Player aa)
    {
        float Chain_time = 0f;
        Chain_time += GetParamFromAllEquipment(Property.increaseChain);

        // Throttled per player by that player's own chainTime and interval; the summed bonus is
        // added to the chain gauge as seconds.
        if (Time.time - aa.chainTime > aa.mChainIntervalTime)
        {
            ChainManager.GetInstance().EuipmentIncreaseValue(Chain_time);
            aa.chainTime = Time.time;
        }
    }
    public bool ImmuneDebuff()
    {
        foreach (EqType type in mAccessory)
        {
            // Checks all three slots, including the hat slot, at level 1.
            EqProperty ep = EqProperty.sGetEquipProperty(type, 1);
            if (ep.eqStructList != null)
            {
                foreach (EqClass eq in ep.eqStructList)
                {
                    if (eq.type == Property.ImmuneDebuff)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    


    public float GetParamFromAllEquipment(Property type)
    {

        float result = 0f;
        result += mWeapon.GetParam(type);
        result += EqProperty.sGetEquipProperty(mAccessory[0]).GetParam(type);
        result += EqProperty.sGetEquipProperty(mAccessory[1]).GetParam(type);

        return result;
    }

    public float GetParamFromAllEquipment(EParamName paramType)
    {
        float result = 0f;
        switch (paramType)
        {
            case EParamName.HP: result = GetParamFromAllEquipment(Property.mBaseHp);   break;
            case EParamName.ATTACK: result = GetParamFromAllEquipment(Property.mBaseAtk); break;
            case EParamName.DEFENSE: result = GetParamFromAllEquipment(Property.mBaseDef); break;
            // Other parameter names return 0.
            default:
                break;
        }
        return result;
    }

    public void DeepCopy(UnitEquipment other)
    {
        mWeapon.DeepCopy(other.mWeapon);

        for (int i = 0; i < MAX_NUM; ++i)
        {
            // Copies the values into this object's own array, so the two units do not share slots.
            mAccessory[i] = other.mAccessory[i];
        }
    }

    public void Reset()
    {
        mWeapon.Reset();
        for (int i = 0; i < MAX_NUM; ++i)
        {
            mAccessory[i] = EqType.NONE;
        }
    }

    // Save format: the weapon, then each accessory slot as an int.
    public void Write(System.IO.BinaryWriter bw)
    {
        mWeapon.Write(bw);
        for (int i = 0; i < MAX_NUM; ++i)
        {
            bw.Write((int)mAccessory[i]);
        }
    }

    public void Read(System.IO.BinaryReader br)
    {
        mWeapon.Read(br);
        for (int i = 0; i < MAX_NUM; ++i)
        {
            // Must mirror Write: the weapon first, then MAX_NUM 32-bit values.
            mAccessory[i] = (EqType)br.ReadInt32();
        }
    }
}
