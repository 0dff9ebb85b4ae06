/// <summary>
/// Every Parameter2 seconds the caster deals Parameter3 times its attack power as a poison hit
/// (a bomb's attack power is 1, so its Parameter3 is the damage itself). The owner is tinted
/// while it lasts.
/// </summary>
public class PoisonBuff : Buff
{
    private Timer mDamageTimer = new Timer();

    public PoisonBuff()
    {
        Type = EBuffType.Poision;
    }

    public override void Start(BuffInfo info, GameUnit owner, GameUnit caster)
    {
        base.Start(info, owner, caster);
        mDamageTimer.SetTimer(info.Parameter2, false);
        mOwner.StartChangeColor(EMainColorChange.POISON);
    }

    public override void Update()
    {
        if (Active && mDamageTimer.Ready())
        {
            mDamageTimer.Do();
            DamageProperty dp = DamageProperty.ShareProperty();
            dp.skillType = ESkillType.Poison;
            dp.CanCauseHitState = false;
            dp.damage = mBuffInfo.Parameter3 * (mCaster != null ? mCaster.AttackPower : 1f);
            mOwner.OnGeneralHit(mCaster, dp);
        }
        base.Update();
    }

    public override void End()
    {
        base.End();
        mOwner.StopChangeColor(EMainColorChange.POISON);
    }
}
