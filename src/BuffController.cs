using System.Collections.Generic;

/// <summary>
/// Runs the timed buffs of one unit: at most one buff of each type, restarted when the same type
/// comes again.
/// </summary>
public class BuffController
{
    public List<Buff> mBuffList = new List<Buff>();

    /// <summary>
    /// The buff that the last GetBuff call found, or null.
    /// </summary>
    public Buff CurrentBuff;

    private GameUnit mOwner;

    public void SetOwner(GameUnit owner)
    {
        mOwner = owner;
    }

    public Buff GetBuff(EBuffType type)
    {
        CurrentBuff = null;
        foreach (Buff buff in mBuffList)
        {
            if (buff.Active && buff.Type == type)
            {
                CurrentBuff = buff;
                break;
            }
        }
        return CurrentBuff;
    }

    /// <summary>
    /// Debuffs last Parameter1 times the owner's resistance column (STUN..FROZEN); players have
    /// no such column and take the full time.
    /// </summary>
    public float GetResistance(EBuffType type)
    {
        if (mOwner.GameUnitType == EGameUnitType.PLAYER)
            return 1f;

        switch (type)
        {
            case EBuffType.Stun: return mOwner.GetParam(EParamName.STUN);
            case EBuffType.Halt: return mOwner.GetParam(EParamName.HALT);
            case EBuffType.IgnoreDefense: return mOwner.GetParam(EParamName.IGNORE_DEFENSE);
            case EBuffType.ReduceDefense: return mOwner.GetParam(EParamName.REDUCE_DEFENSE);
            case EBuffType.Poision: return mOwner.GetParam(EParamName.POISION);
            case EBuffType.SlowMove: return mOwner.GetParam(EParamName.SLOW_MOVE);
            case EBuffType.Frozen: return mOwner.GetParam(EParamName.FROZEN);
        }
        return 1f;
    }

    public void AddBuff(BuffInfo info, GameUnit caster)
    {
        Buff buff = GetBuff(info.BuffType);
        if (buff == null)
        {
            switch (info.BuffType)
            {
                case EBuffType.Shield: buff = new ShieldBuff(); break;
                case EBuffType.Halt: buff = new HaltBuff(); break;
                case EBuffType.ReduceDefense: buff = new ReduceDefenseBuff(); break;
                case EBuffType.Poision: buff = new PoisonBuff(); break;
                case EBuffType.SlowMove: buff = new SlowMoveDebuff(); break;
                case EBuffType.Frozen: buff = new FrozenBuff(); break;
                default: return; // stun and ignore-defence act on the hit itself
            }
            mBuffList.Add(buff);
        }
        buff.Start(info, mOwner, caster);
    }

    /// <summary>
    /// Puts the hit's debuffs on the owner. Stun is left to the hit's state change; equipment
    /// with ImmuneDebuff and a zero resistance keep every debuff off, and freezing needs the
    /// owner to accept the frozen state.
    /// </summary>
    public void HandleNormalDebuff(DamageProperty dp, GameUnit caster)
    {
        if (dp.debuffs == null || mOwner.mEquipments.ImmuneDebuff())
            return;

        foreach (BuffInfo info in dp.debuffs)
        {
            if (GetResistance(info.BuffType) <= 0f)
                continue;
            if (info.BuffType == EBuffType.Frozen && !mOwner.CanChangeToFrozenState(dp))
                continue;
            AddBuff(info, caster);
        }
    }

    /// <summary>
    /// Runs on a copy, since a poison tick may kill the owner and clear the list.
    /// </summary>
    public void Update()
    {
        foreach (Buff buff in mBuffList.ToArray())
        {
            buff.Update();
        }
        mBuffList.RemoveAll(buff => !buff.Active);
    }

    public void End()
    {
        foreach (Buff buff in mBuffList)
        {
            if (buff.Active)
                buff.End();
        }
    }
}
