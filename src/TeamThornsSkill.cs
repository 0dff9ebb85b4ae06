/*
 * Reflects a share of the damage a unit takes back onto its attacker as a ReflectDamage hit from
 * the skill owner's unit, with no hit force.
 */
using UnityEngine;

/// <summary>
/// A hit unit returns the given percent of the damage to its attacker.
/// </summary>
public class TeamThornsSkill : TeamSkill
{
    private float mReturnPercent;

    public TeamThornsSkill(Assistant owner, float returnPercent)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamThornsSkill;
        mReturnPercent = returnPercent;
    }

    public void returnDamage(PassiveSkillManager manager, GameUnit attacker, float damage)
    {
        if (attacker.InPlayingState() && attacker.isCanBeHit)
        {
            DamageProperty dp = DamageProperty.ShareProperty();
            dp.skillType = ESkillType.ReflectDamage;
            // The percent is used as a fraction: 200 damage at 0.1 returns 20.
            dp.damage = damage * mReturnPercent;
            dp.hitForce = Vector3.zero;
            dp.entityTransform = attacker.GetTransform();
            attacker.OnGeneralHit(manager.GetOwner(), dp);
        }
    }
}
