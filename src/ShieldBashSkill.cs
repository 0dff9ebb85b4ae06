/*
 * Fixed settings in the constructor: a cooldown of 2, a radius of 1, and a last-used time far in
 * the past.
 */
using UnityEngine;

public class ShieldBashSkill : ICharacterSkill
{
    public ShieldBashSkill() : base()
    {
        CoolDown = 2;
        CollisionRadius = 1;
        LastUsedTime = -9999;
    }
}
