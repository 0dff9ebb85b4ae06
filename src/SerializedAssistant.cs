using System.IO;

/// <summary>
/// A saved zombie assistant. mType 255 (CREATURE_NONE) marks an empty one.
/// </summary>
public class SerializedAssistant : SerializedRole
{
    public int mNameId = -1;
    public int mTeamSkill;
    public int mColorTeamSkill = (int)ESkillType.TeamSkillNone;
    public byte mStarsLevel;
    // The key of its revive timer in InGameTimerManager.
    public byte keyInTimerManager;

    // A new assistant gets the weapon of its type at its level.
    public override void Init()
    {
        mEquipments.InitWeapon((ECreatureType)mType, mLevel);
    }

    // An assistant summoned from a stone picked up in battle.
    public void Init(ZombieSummonStone stone)
    {
        mType = (byte)stone.mZombiesType;
        mLevel = 1;
        mExperience = 0;
        mTeamSkill = (int)stone.mPassiveSkill;
        mColorTeamSkill = (int)stone.mAdvancedPassiveSkill;
        mStarsLevel = stone.mStarsLevel;
        Init();
    }

    public bool IsValid()
    {
        return mType != (byte)ECreatureType.CREATURE_NONE;
    }

    public override void Reset()
    {
        mType = (byte)ECreatureType.CREATURE_NONE;
        mName = null;
        mNameId = -1;
        mLevel = 1;
        mExperience = 0;
        mTeamSkill = 0;
        mColorTeamSkill = (int)ESkillType.TeamSkillNone;
        mStarsLevel = 0;
        isReadyToFight = false;
        mEquipments.Reset();
    }

    public void DeepCopy(SerializedAssistant other)
    {
        mType = other.mType;
        mName = other.mName;
        mNameId = other.mNameId;
        mLevel = other.mLevel;
        mExperience = other.mExperience;
        mTeamSkill = other.mTeamSkill;
        mColorTeamSkill = other.mColorTeamSkill;
        mStarsLevel = other.mStarsLevel;
        isReadyToFight = other.isReadyToFight;
        mReviveTime = other.mReviveTime;
        mEquipments.DeepCopy(other.mEquipments);
        mReviveTimeMange.DeepCopy(other.mReviveTimeMange);
    }

    public ESkillType GetSkill()
    {
        return (ESkillType)mTeamSkill;
    }

    // HP, attack and defence grow by the type's upgrade values with each level; other values are
    // the type's own. Equipment is not included.
    public virtual int GetBasicParam(EParamName param, int modify)
    {
        float[] values = CreatureParameter.GetInstance().GetParam((ECreatureType)mType).mParams;
        float levels = mLevel + modify - 1;
        switch (param)
        {
            case EParamName.HP: return (int)(values[(int)EParamName.HP] + levels * values[(int)EParamName.HP_UPGRADE]);
            case EParamName.ATTACK: return (int)(values[(int)EParamName.ATTACK] + levels * values[(int)EParamName.ATTACK_UPGRADE]);
            case EParamName.DEFENSE: return (int)(values[(int)EParamName.DEFENSE] + levels * values[(int)EParamName.DEFENSE_UPGRADE]);
        }
        return (int)values[(int)param];
    }

    // Equipment, then the leader's skill tree rates for assistants: HP (Command) and attack (Morale).
    public override int GetParam(EParamName param, int modify = 0)
    {
        int value = GetBasicParam(param, modify) + (int)mEquipments.GetParamFromAllEquipment(param);
        if (param == EParamName.HP)
        {
            value += (int)(value * GetHpSkillRate());
        }
        else if (param == EParamName.ATTACK)
        {
            value += (int)(value * GetAttackSkillRate());
        }
        return value;
    }

    public override float GetHpSkillRate()
    {
        SkillTree tree = GetSkillTree();
        return tree == null ? 0f : tree.GetHpSkillRateForAssistant();
    }

    public override float GetAttackSkillRate()
    {
        SkillTree tree = GetSkillTree();
        return tree == null ? 0f : tree.GetAttackSkillRateForAssistant();
    }

    // The local team's assistants follow the local player's tree (a remote one its owner's).
    protected virtual SkillTree GetSkillTree()
    {
        GameWorld world = GameWorld.GetInstance();
        LocalPlayer player = world.GetLocalPlayer();
        bool local = world.GetAssistantRepo().Contains(this) || world.GetAssistantFightingList().Contains(this);
        return player == null || !local ? null : player.GetSkillTree();
    }

    public virtual void Write(BinaryWriter bw)
    {
        bw.Write(mType);
        bw.Write(mName ?? string.Empty);
        bw.Write(mNameId);
        bw.Write(mLevel);
        bw.Write(mExperience);
        bw.Write(mTeamSkill);
        bw.Write(mColorTeamSkill);
        bw.Write(mStarsLevel);
        bw.Write(isReadyToFight);
        mEquipments.Write(bw);
        mReviveTimeMange.Write(bw);
    }

    public virtual void Read(BinaryReader br)
    {
        mType = br.ReadByte();
        mName = br.ReadString();
        mNameId = br.ReadInt32();
        mLevel = br.ReadInt32();
        mExperience = br.ReadInt32();
        mTeamSkill = br.ReadInt32();
        mColorTeamSkill = br.ReadInt32();
        mStarsLevel = br.ReadByte();
        isReadyToFight = br.ReadBoolean();
        mEquipments.Read(br);
        mReviveTimeMange.Read(br);
    }
}
