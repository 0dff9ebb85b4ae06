/// <summary>
/// Lowers the damage rate of every hit taken by Defense (Parameter2) while it lasts.
/// </summary>
public class ShieldBuff : Buff
{
    public float Defense;

    public ShieldBuff()
    {
        Type = EBuffType.Shield;
    }

    public override void Start(BuffInfo info, GameUnit owner, GameUnit caster)
    {
        base.Start(info, owner, caster);
        Defense = info.Parameter2;
    }
}
