/// <summary>
/// Freezes the owner for the buff's time: FrozenTime is set before the frozen state starts.
/// </summary>
public class FrozenBuff : Buff
{
    public FrozenBuff()
    {
        Type = EBuffType.Frozen;
    }

    public override void Start(BuffInfo info, GameUnit owner, GameUnit caster)
    {
        base.Start(info, owner, caster);
        mOwner.FrozenTime = GetTimeLeft();
        mOwner.StartFrozen();
    }
}
