/// <summary>
/// Move speed loses SlowRatio (Parameter2); in flag mode the animation runs at AnimationSlowRatio
/// (Parameter3). The owner is tinted while it lasts.
/// </summary>
public class SlowMoveDebuff : Buff
{
    public float SlowRatio;
    public float AnimationSlowRatio;

    public SlowMoveDebuff()
    {
        Type = EBuffType.SlowMove;
    }

    public override void Start(BuffInfo info, GameUnit owner, GameUnit caster)
    {
        base.Start(info, owner, caster);
        SlowRatio = info.Parameter2;
        AnimationSlowRatio = info.Parameter3;
        mOwner.StartChangeColor(EMainColorChange.SLOWMOVE);
    }

    public override void End()
    {
        base.End();
        mOwner.StopChangeColor(EMainColorChange.SLOWMOVE);
    }
}
