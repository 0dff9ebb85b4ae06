/*
 * Holds the player's saved record and derives its combat stats: GetParam takes the FightConfig
 * value for the level, adds equipment, then applies skill-tree rates that count only when this
 * object is the world's own saved player. Write and Read stream the fields in one fixed order and
 * must change together.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The saved player: level, experience, skill points, equipment, online record and the time left
/// on each bought boost (seconds, by EBuffDrugType).
/// </summary>
public class SerializedPlayer : SerializedRole
{
    public const int SKILL_NUM = 19;

    public int mTotalPointNum;
    public int TakedSkill;
    public byte[] mSkillPoints = new byte[SKILL_NUM];
    public int mScore;
    public int mWin;
    public int mLose;
    public int mOffline;
    /// <summary>
    /// One float per EBuffDrugType value, streamed in index order.
    /// </summary>
    public float[] mBuffTime = new float[(int)EBuffDrugType.COUNT];

    public SerializedPlayer()
    {
        // Write and Read leave mType out, so a loaded record keeps this value.
        mType = (byte)ECreatureType.PLAYER;
    }

    // HP, attack and defence at level + addLevel, before equipment.
    public virtual int GetBasicParam(EParamName param, int level, int addLevel)
    {
        FightConfig config = GameWorld.GetInstance().PlayerFightConfig;
        switch (param)
        {
            case EParamName.HP: return config.GetHP(level + addLevel);
            case EParamName.ATTACK: return config.GetAttackPower(level + addLevel);
            case EParamName.DEFENSE: return config.GetDefensePower(level + addLevel);
        }
        // Other parameters have no base here, so GetParam gives them only their equipment share.
        return 0;
    }

    // Equipment, then the skill tree's HP (Carrion) and attack (SharpTeeth) rates.
    public override int GetParam(EParamName param, int modify = 0)
    {
        // modify arrives as addLevel, so modify 1 reads the next level's base.
        int value = GetBasicParam(param, mLevel, modify) + (int)mEquipments.GetParamFromAllEquipment(param);
        if (param == EParamName.HP)
        {
            // Rounds the bonus up: 105 HP at rate 0.12 gives 12.6, so 13 is added and the total is
            // 118.
            value += Mathf.CeilToInt(value * GetHpSkillRate());
        }
        else if (param == EParamName.ATTACK)
        {
            value += Mathf.CeilToInt(value * GetAttackSkillRate());
        }
        return value;
    }

    public override float GetHpSkillRate()
    {
        SkillTree tree = GetSkillTree();
        return tree == null ? 0f : tree.GetHpSkillRateForPlayer();
    }

    public override float GetAttackSkillRate()
    {
        SkillTree tree = GetSkillTree();
        return tree == null ? 0f : tree.GetAttackSkillRateForPlayer();
    }

    // The local player's tree, for its own record (a remote record takes its owner's).
    protected virtual SkillTree GetSkillTree()
    {
        LocalPlayer player = GameWorld.GetInstance().GetLocalPlayer();
        // This is a reference test: a copy with equal values gets no tree, so both of its rates
        // are 0.
        return player == null || GameWorld.GetInstance().GetSerializedPlayer() != this ? null : player.GetSkillTree();
    }

    public virtual void Write(BinaryWriter bw)
    {
        // A null name is saved as empty text.
        bw.Write(mName ?? string.Empty);
        bw.Write(mLevel);
        bw.Write(mExperience);
        bw.Write(mTotalPointNum);
        bw.Write(TakedSkill);
        // The array is written with no length prefix and Read takes back exactly SKILL_NUM bytes,
        // so the array must keep that length.
        bw.Write(mSkillPoints);
        bw.Write(mScore);
        bw.Write(mWin);
        bw.Write(mLose);
        bw.Write(mOffline);
        foreach (float t in mBuffTime)
        {
            bw.Write(t);
        }
        mEquipments.Write(bw);
    }

    public virtual void Read(BinaryReader br)
    {
        mName = br.ReadString();
        mLevel = br.ReadInt32();
        mExperience = br.ReadInt32();
        mTotalPointNum = br.ReadInt32();
        TakedSkill = br.ReadInt32();
        mSkillPoints = br.ReadBytes(SKILL_NUM);
        mScore = br.ReadInt32();
        mWin = br.ReadInt32();
        mLose = br.ReadInt32();
        mOffline = br.ReadInt32();
        for (int i = 0; i < mBuffTime.Length; i++)
        {
            mBuffTime[i] = br.ReadSingle();
        }
        mEquipments.Read(br);
    }
}
