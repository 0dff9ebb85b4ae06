/// <summary>
/// Takes the part ReduceDefense (Parameter2) off the owner's defence in damage taken.
/// </summary>
public class ReduceDefenseBuff : Buff
{
    public float ReduceDefense;

    public ReduceDefenseBuff()
    {
        Type = EBuffType.ReduceDefense;
    }

    public override void Start(BuffInfo info, GameUnit owner, GameUnit caster)
    {
        base.Start(info, owner, caster);
        ReduceDefense = info.Parameter2;
    }
}
