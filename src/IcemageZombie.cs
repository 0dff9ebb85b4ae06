/*
 * Adds a delayed fragment burst to an ice-casting assistant. When an IceSpread projectile hits,
 * OnHitTarget records the impact point and the unit hit, then starts mFragmentTimer. Update waits
 * for the timer and pauses it. It then fires one fragment bullet from that point at each nearby
 * enemy, except the unit already struck. The fragment skill is built here from IceSpread's
 * parameters instead of being returned by InitSkill.
 */
using UnityEngine;
using System.Collections.Generic;

public class IcemageZombie : Assistant
{
    RangeAttackSkill mNormalAttackSkill;
    RangeAttackSkill mIceSpikeSkill;
    IceSpreadSkill mIceSpreadSkill;
    /// <summary>
    /// Built directly rather than through InitSkill, and configured in Init from IceSpread's skill
    /// info.
    /// </summary>
    IceSpreadSkill mIceSpreadFragmentSkill = new IceSpreadSkill();

    Timer mFragmentTimer = new Timer();
    /// <summary>
    /// OnHitTarget writes mBulletPosition and mHitTarget, and Update reads them. A further
    /// IceSpread hit before the timer is ready overwrites both.
    /// </summary>
    Vector3 mBulletPosition;
    GameUnit mHitTarget;
    

    public IcemageZombie():base()
    {
        mCreatureType = ECreatureType.ICEMAGE_ZOMBIE;
        mAnimNames = new string[(int)EAnimNames.Count] {
            "Base.Idle",
            "Base.Move",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            " ",
            " ",
            " ",
            "Base.IceSpike",
            " ",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown",
        };
    }

    public override void Init()
    {
        base.Init();

        // skill:
        mNormalAttackSkill = (RangeAttackSkill)InitSkill(ESkillType.CreatureRangeAttack);
        mNormalAttackSkill.VFXName = "ZB_effect/vfx_FireMage_FireBall";
        mIceSpikeSkill = (RangeAttackSkill)InitSkill(ESkillType.IceSpike, ICE_SPIKE_STATE);
        mIceSpreadSkill = (IceSpreadSkill)InitSkill(ESkillType.IceSpread, ICE_SPREAD_STATE);

        CreatureSkillInfo skillInfo = CreatureParameter.GetInstance().GetSkillInfo(mCreatureType, ESkillType.IceSpread);
        // Reuses IceSpread's parameters, then retypes the skill as IceSpreadFragment and swaps in
        // FragmentReinforce as its attack reinforcement.
        mIceSpreadFragmentSkill.Init(skillInfo);
        mIceSpreadFragmentSkill.SkillType = ESkillType.IceSpreadFragment;
        mIceSpreadFragmentSkill.AttackReinforce = mIceSpreadSkill.FragmentReinforce;

        SetNormalSkill(mNormalAttackSkill, ASSISTANT_RANGE_ATTACK1);
        // Paused at once so no burst fires before the first IceSpread hit resumes it with Do.
        mFragmentTimer.SetTimer(mIceSpreadSkill.FragmentWaitTime, false);
        mFragmentTimer.Pause();
    }

    public override void OnHitTarget(GameUnit target, ESkillType type, HitTargetInfo info)
    {
        if (type == ESkillType.IceSpread) {
            mFragmentTimer.Do();
            mBulletPosition = info.Position;
            mHitTarget = target;
        }
    }

    public override void Update()
    {
        base.Update();

        if (mFragmentTimer.Ready()) {
            mFragmentTimer.Pause();
            // Pausing first limits the burst to one per ready tick. An empty enemy list fires
            // nothing.
            List<GameUnit> gus = GetPotentialEnemiesByDistance(mBulletPosition, mIceSpreadSkill.FragmentRadius);
            foreach(GameUnit gu in gus) {
                // Skips the unit the main projectile struck, so it gets no fragment bullet.
                if (gu != mHitTarget) {
                    BulletInfo info = new BulletInfo();
                    // 不要改变mGunElement.info中的属性，用新的结构体赋值。
                    info.gunElement = mIceSpreadFragmentSkill.BulletInfo;
                    info.owner = this;
                    info.usePosition = true;
                    info.position = mBulletPosition;
                    info.skill = mIceSpreadFragmentSkill;
                    info.target = gu;
                    GameScene.GetInstance().AddBullet(info);
                    
                }

            }
        }
    }
}
