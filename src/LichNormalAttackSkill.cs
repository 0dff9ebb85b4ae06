/*
 * A ranged attack that also keeps a heal ratio, read in Init.
 */
using UnityEngine;

// plant_atk
public class LichNormalAttackSkill : RangeAttackSkill
{
    public float HealRatio;

    public LichNormalAttackSkill() : base()
    {

    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        // This is a direct cast, so Init requires a LichNormalAttackInfo.
        var atk = (LichNormalAttackInfo)info;

        HealRatio = atk.HealRatio;
    }
}
