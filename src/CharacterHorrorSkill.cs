/*
 * Implements a horror aura that lowers the attack power of nearby enemies. Apply records the owner
 * and gives it one PassiveHorrorSkillCaster. On each caster update, every enemy within
 * EffectDistance gets a PassiveHorrorSkillReciever, or its existing horror passive is
 * recalculated. A receiver subtracts a level-based share of its own base attack while it stays in
 * range of a playing owner, and restores it when it leaves range or the owner stops playing. The
 * owner is stored on the shared CharacterHorrorSkill, so Apply must run before any receiver calls
 * IsInDistance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterHorrorSkill : ICharacterSkill
{
    /// <summary>
    /// Indexed by PointNum from 0 to 3. Entry 0 stays 0, so level 0 has no effect, and Init
    /// overwrites only entries 1 to 3.
    /// </summary>
    private float[] mPercents;
    private float mDistance;
    private GameUnit mOwener;
    private object[] mParameters;

    
    public CharacterHorrorSkill()
    {
        mPercents = new float[] { 0.0f, 0.05f, 0.1f, 0.15f };
        mDistance = 10.0f;
        mOwener = null;

        SkillType = ESkillType.Horror;
        mParameters = new object[]{0};

    }
        
    public override void Apply(GameUnit unit)
    {
        // Receivers measure distance from this owner, so it must be set before they update.
        mOwener = unit;
        // Only one caster is added per unit. Applying again just replaces the stored owner and
        // does not recalculate.
        if (!unit.mPassiveSkillManager.IsExist(ESkillType.Horror))
        {
            PassiveHorrorSkillCaster skill = new PassiveHorrorSkillCaster(this);
            unit.mPassiveSkillManager.AddSkill(skill);
        }
 
    }
    public float DecreaseAttackPower(float attackPower)
    {
        // Returns a negative amount, which receivers pass to IncreaseAttackPower to lower attack.
        // For example, base 200 at PointNum 2 with 0.1 gives -20.
        return -attackPower * mPercents[PointNum];
    }

    public bool IsInDistance(GameUnit unit)
    {
        // The comparison is strict, so an enemy exactly at EffectDistance counts as out of range.
        return Vector3.Distance(mOwener.GetPosition(), unit.GetPosition()) < EffectDistance;
    }
    public float EffectDistance
    {
        get
        {
            return mDistance;
        }
    }

    public override object[] GetDescriptionParam()
    {
        // The cast truncates rather than rounds the percentage.
        int horrorPercent = (int)(mPercents[PointNum] * 100);
        // The same array is returned every time and overwritten on the next call.
        mParameters[0] = horrorPercent;
        return mParameters;
    }

	public override void Init(SkillSetting setting)
	{
		// The setting must be a HorrorSkillSetting. Any other type makes the as-cast null, and the
		// next line then fails.
		HorrorSkillSetting horrorSkillSetting = setting as HorrorSkillSetting;
		mDistance = horrorSkillSetting.m_Distance;
		mPercents[1] = horrorSkillSetting.m_AttackPowerDecreaseLevel1;
		mPercents[2] = horrorSkillSetting.m_AttackPowerDecreaseLevel2;
		mPercents[3] = horrorSkillSetting.m_AttackPowerDecreaseLevel3;
	}

    // Make sure the skill does not valid when the owner is died or not in playing state.
    public bool IsInPlayingState()
    {
        return mOwener != null && mOwener.InPlayingState();
    }
}

public class PassiveHorrorSkillCaster : PassiveSkill
{
    private CharacterHorrorSkill mCharacterHorrorSkill;

    public PassiveHorrorSkillCaster(CharacterHorrorSkill skill)
    {
        mCharacterHorrorSkill = skill;
        SkillType = ESkillType.Horror;
    }

    public override void Update(PassiveSkillManager manager)
    {
        GameUnit owner = manager.GetOwner();
        // The enemy list is fetched again on every update, so enemies that come within range later
        // still get a receiver.
        List<GameUnit> enemies = owner.GetPotentialEnemiesByDistance(mCharacterHorrorSkill.EffectDistance);
        foreach (GameUnit enemy in enemies)
        {
            // If eneny is still not a target or has no p skill manager, add a new p skill.
            if (enemy.mPassiveSkillManager == null)
            {
                // Creates the manager first, because the IsExist call below needs one.
                enemy.InitPSkillManager();
            }

            // Each enemy holds at most one horror passive. An existing one is recalculated instead
            // of a second being added.
            if (!enemy.mPassiveSkillManager.IsExist(ESkillType.Horror))
            {
                PassiveHorrorSkillReciever horrorSkill = new PassiveHorrorSkillReciever(mCharacterHorrorSkill);
                enemy.mPassiveSkillManager.AddSkill(horrorSkill);
            }
            else
            {
                // recalucuate the bati
                enemy.mPassiveSkillManager.Recalcuate(ESkillType.Horror);
            }
        }
    }
 }

/// <summary>
/// Applies the horror penalty to its owner. mIsAlreadyInDistance makes sure the penalty is added
/// once on entering range and removed once on leaving.
/// </summary>
public class PassiveHorrorSkillReciever : PassiveSkill
{
    private CharacterHorrorSkill mCharacterHorrorSkill;
    private float mAttackPower;
    private bool mIsAlreadyInDistance;

    public PassiveHorrorSkillReciever(CharacterHorrorSkill skill)
    {
        mCharacterHorrorSkill = skill;
        mAttackPower = 0;
        mIsAlreadyInDistance = false;
        SkillType = ESkillType.Horror;
    }

    public override void Update(PassiveSkillManager manager)
    {
        GameUnit owner = manager.GetOwner();
        if (mCharacterHorrorSkill.IsInPlayingState())
        {
            bool isInDistance = mCharacterHorrorSkill.IsInDistance(owner);
            // Acts only on a change of state, so staying in range does not stack the penalty every
            // frame.
            if (isInDistance && !mIsAlreadyInDistance)
            {
                mIsAlreadyInDistance = true;
                // mAttackPower is negative, so this lowers attack power.
                manager.IncreaseAttackPower(mAttackPower);

            }
            else if (!isInDistance && mIsAlreadyInDistance)
            {
                manager.IncreaseAttackPower(-mAttackPower);
                mIsAlreadyInDistance = false;
            }
        }
        else
        {
            // If the skill owner dies or stops playing while the penalty is applied, the penalty
            // is removed immediately.
            if (mIsAlreadyInDistance)
            {
                manager.IncreaseAttackPower(-mAttackPower);
                mIsAlreadyInDistance = false;
            }
        }

    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        // The penalty is based on the receiver owner's own base attack and the caster's current
        // level.
        mAttackPower = mCharacterHorrorSkill.DecreaseAttackPower(manager.GetOwner().BaseAttackPower);
    }
}
