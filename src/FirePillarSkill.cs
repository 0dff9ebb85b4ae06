/*
 * A two-phase fire skill. Start spawns a pillar effect and a ground burn effect at the target. For
 * the first 0.3 seconds, hits come from the pillar with AttackReinforce under this skill's type.
 * After that, on the local unit, Update turns off the pillar's collider and registers the burn
 * area. From then on, GetAttackReinforce and GetSkillType report BurnDamage and FireBurn. Duration
 * covers both phases.
 */
using UnityEngine;

public class FirePillarSkill : StaySkill
{
    public float BurnDamage;
    public float BurnDuration;
    public float BurnRadius;

    private GameObject fire;
    private GameObject burn;

    public FirePillarSkill()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        FirePillarSkillInfo i = (FirePillarSkillInfo)info;
        BurnDamage = i.BurnReinforce;
        BurnDuration = i.BurnDuration;
        BurnRadius = i.BurnRadius;
    }

    public override void Upgrade(CreatureSkillInfo info, int level)
    {
        base.Upgrade(info, level);
        // Level 1 keeps the base values; level 3 adds twice each level-up step.
        if (level > 1)
        {
            level--;
            FirePillarSkillInfo skillInfo = (FirePillarSkillInfo)info;
            BurnDamage += level * skillInfo.FirePillarLevelUp.BurnReinforce;
            BurnDuration += level * skillInfo.FirePillarLevelUp.BurnDuration;
            BurnRadius += level * skillInfo.FirePillarLevelUp.BurnRadius;
        }
    }

    public override void Start(GameUnit gameunit)
    {
		// Set before base.Start so the timer covers the 0.3-second pillar phase plus the burn, for
		// example 0.3 + 4 = 4.3.
		Duration = 0.3f + BurnDuration;
        base.Start(gameunit);

        Vector3 pos = GetTargetPosition(gameunit);

        fire = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_FireMage_FirePillar", pos + Vector3.up * 3,
            gameunit.GetTransform().up, 3f, false, false);

		burn = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_FireMage_FireHell_Over", pos + new Vector3(0, 0.2f, 0)
            , gameunit.GetTransform().forward,0.3f + BurnDuration,false,true);
        // Burn effect scale from radius: radius 5 gives 2, radius 2.5 gives 1.
        float scale = BurnRadius / 5f * 2;
        burn.transform.localScale = new Vector3(scale, 1, scale);

        gameunit.PlaySoundLoop(ESoundName.sound_firehell, 3.4f, 1f);

        AddHitDetection(fire, 99);
    }

    public override float GetAttackReinforce()
    {
        if (mTimer.GetTimeSpan() > 0.3f)
        {
            return BurnDamage;
        }
        else
        {
            return AttackReinforce;
        }
    }

    public override ESkillType GetSkillType()
    {
        if (mTimer.GetTimeSpan() > 0.3f)
        {
            return ESkillType.FireBurn;
        }
        else
        {
            return SkillType;
        }
    }

    public override void Update()
    {
        base.Update();
        // Checking that the collider is still enabled makes this switch happen once per cast.
        if (Enable && mOwner.IsLocal() && mTimer.GetTimeSpan() > 0.3f && fire.GetComponent<Collider>().enabled)
        {
            fire.GetComponent<Collider>().enabled = false;
            AddHitDetection(burn, 99);
        }
    }

    /// <summary>
    /// A unit seen for the first time gets a new timer and can be hit at once; later checks wait
    /// for its own timer.
    /// </summary>
    public override bool CheckHitTimerReady(GameUnit unit)
    {
        if (mCheckHitTimers.ContainsKey(unit))
        {
            return mCheckHitTimers[unit].Ready();
        }
        mCheckHitTimers.Add(unit, new Timer(HitInterval));
        return true;
    }

    public override void End()
    {
        base.End();
        mOwner.OnSkillFinish(SkillType);
    }
}
