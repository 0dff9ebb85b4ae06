/*
 * A rush variant that sets its own skill type and a dispersion push direction. Its other values
 * repeat the base defaults.
 */
using UnityEngine;

public class OnlineCharacterCrazyRushSkill : CrazyRushSkill
{
    public OnlineCharacterCrazyRushSkill()
        : base()
    {
        AttackReinforce = 1.0f;

        mMaxSpeed = 100.0f;

        CoolDown = 1.0f;
        LastUsedTime = -9999.0f;

        PushDirection = EPushDirection.Dispersion;
        SkillType = ESkillType.Online_CrazyRush;
    }
}
