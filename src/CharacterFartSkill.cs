/*
 * Area attack. Do hits every potential enemy within a radius of the unit and may attach a stun
 * debuff to each one. Start sets a forward push, and Do switches it to dispersion once a target is
 * found. Init overrides the radius, the stun chance and the smash trigger time from a
 * FartSkillSetting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XmlTable;

public class CharacterFartSkill : ICharacterSkill
{
    float mDistance;
    float mAttackReinforce;

    public float mSmashTriggerTime;

    /// <summary>
    /// One buff array is shared by every hit, so all stunned targets get the same BuffInfo
    /// instance.
    /// </summary>
    BuffInfo[] mBuffInfo = new BuffInfo[1];

    /// <summary>
    /// init
    /// </summary>
    public CharacterFartSkill() : base()
    {
        mDistance = 10f;
        mAttackReinforce = 1f;
        SkillType = ESkillType.Fart;

        BuffProbability = 1f;

        mBuffInfo[0] = new BuffInfo();
        mBuffInfo[0].BuffType = EBuffType.Stun;
        mBuffInfo[0].Parameter1 = 3f;

        CoolDown = 2f;
        LastUsedTime = -9999f;
    }

    public override void Start(GameUnit unit)
    {
        PushDirection = EPushDirection.Forward;
    }

    public override void End()
    {
    }

    public override void Do(GameUnit unit)
    {
        float dis = mDistance;

		if(unit.IsInTeamCombo)
		{
		   // In a team combo the radius is multiplied by the global factor, so 10 with a factor of
		   // 1.5 becomes 15.
		   dis *=  CreatureParameter.GetInstance().ChainCollisionIncrease;
		}
		
        List<GameUnit> units = unit.GetPotentialEnemiesByDistance(dis);

        foreach(GameUnit target in units)
        {
            PushDirection = EPushDirection.Dispersion;

            DamageProperty property = unit.MakeDamageToEnemy(target, this);

            // Rolled once per target; with BuffProbability 0 the stun is never attached.
            if (UnityEngine.Random.value < BuffProbability)
			{
                property.debuffs = mBuffInfo;
			}

            property.IsFloatingAttack = false;

            target.OnGeneralHit(unit, property);
		}
    }

    public override void Init(SkillSetting setting)
    {
        base.Init(setting);
        FartSkillSetting fart = setting as FartSkillSetting;
        mDistance = fart.m_Distance;
        BuffProbability = fart.m_ProablityToStun;
        mSmashTriggerTime = fart.m_SmashTriggerTime;
    }
}
