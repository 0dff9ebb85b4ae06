/*
 * A lingering skill that shows a black-hole effect at Position for Duration. Each Do pulls every
 * live unit in the hit-timer map toward that point. It damages those inside CollisionRadius whose
 * own hit timer is ready. The damage scale depends on distance: mAttackReinforce is set just
 * before MakeDamageToEnemy runs, and GetAttackReinforce returns that value. End deletes the
 * effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlackHoleSkill : StaySkill
{
    public Transform Position;

    private float mPullSpeed;
    private float mDistanceSqr;
    private float CenterRadius;
    private float CenterReinforce;

    public BlackHoleSkill()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {

        base.Init(info);

        BlackHoleSkillInfo skillInfo = info as BlackHoleSkillInfo;
        mPullSpeed = skillInfo.PullSpeed;
        // Squared once, so the range test below can compare sqrMagnitude without a square root.
        mDistanceSqr = CollisionRadius * CollisionRadius;
        CenterRadius = skillInfo.CenterRadius;
        CenterReinforce = skillInfo.CenterReinforce;
    }

    private float mAttackReinforce;

    private GameObject mVfx;
    public override void Start(GameUnit gameunit)
    {
        base.Start(gameunit);

        mVfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_blackhole", Position.position, Duration, false, true, 1f);
    }

    public override void Do(GameUnit unit)
    {
        base.Do(unit);

        foreach (KeyValuePair<GameUnit, Timer> keyValue in mCheckHitTimers)
        {
            GameUnit mGameUnitHit = keyValue.Key;

            // Units that are destroyed or not in a playing state are neither pulled nor hit.
            if (mGameUnitHit == null || !mGameUnitHit.InPlayingState())
                continue;

            mGameUnitHit.MoveTowardIgnoreSpeedRatio(Position.position, mPullSpeed);
            Vector3 dir = Position.position - mGameUnitHit.GetPosition();
            // Height is dropped, so only horizontal distance counts toward the radius.
            dir.y = 0;

            if (keyValue.Value.Ready() && dir.sqrMagnitude < mDistanceSqr && mGameUnitHit.isCanBeHit)
            {
                keyValue.Value.Do();
                
                // InverseLerp clamps to 0 at or inside CenterRadius and to 1 at or past
                // CollisionRadius. For example, CenterRadius 1, CollisionRadius 5 and distance 3
                // give 0.5, which is halfway from CenterReinforce to AttackReinforce.
                float reinforce = Mathf.InverseLerp(CenterRadius, CollisionRadius, dir.magnitude);
                mAttackReinforce = Mathf.Lerp(CenterReinforce, AttackReinforce, reinforce);

                DamageProperty damage = mOwner.MakeDamageToEnemy(mGameUnitHit, this);
                mGameUnitHit.OnGeneralHit(mOwner, damage);
            }
        }

    }

    public override void End()
    {
        base.End();
        VFXManager.GetInstance().DeleteObject(mVfx);
    }

    public override bool IsFinish()
    {
        return mTimer.Ready();
    }

    public override float GetAttackReinforce()
    {
        return mAttackReinforce;
    }
}
