using UnityEngine;

/// <summary>
/// Poison spray: inside the attack window it hits every enemy within CollisionRadius and within
/// HalfAngleInDegrees of the caster's facing, each at most once per hit interval.
/// </summary>
public class VenomSpraySkill : ICharacterSkill
{
    private float mCosHalfAngle;

    public VenomSpraySkill() : base()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        mCosHalfAngle = Mathf.Cos((info as VenomSpraySkillInfo).HalfAngleInDegrees * Mathf.Deg2Rad);
    }

    public override void Do(GameUnit unit)
    {
        if (!unit.ShouldDoCheck(AttackCheckRange))
            return;

        Vector3 forward = unit.GetTransform().forward;
        forward.y = 0;
        forward.Normalize();
        foreach (GameUnit enemy in unit.GetAllPotentialEnemies())
        {
            if (unit.HitNum >= AttackNum)
                break;

            Vector3 toEnemy = enemy.GetPosition() - unit.GetPosition();
            toEnemy.y = 0;
            if (toEnemy.magnitude < CollisionRadius && Vector3.Dot(toEnemy.normalized, forward) >= mCosHalfAngle
                && unit.CheckHitTimerReady(enemy))
            {
                unit.ResetCheckHitTimer(enemy);
                enemy.OnGeneralHit(unit, unit.MakeDamageToEnemy(enemy, this));
                unit.HitNum++;
            }
        }
    }
}
