/*
 * Configures the berserker skill. Apply gives each unit one PassiveBerserkerSkill, which reads its
 * bonus rates and duration back from this object. Init replaces the constructor defaults with
 * values from a BerserkerSkillSetting.
 */
using UnityEngine;
using XmlTable;

public class CharacterBerserkerSkill : ICharacterSkill
{
    private float mMaxHpIncrease;
    private float mPropertyIncrease;
    public float mDuration;
    public float mChance;

    private object[] mParameters;

    public CharacterBerserkerSkill()
        : base()
    {
        CoolDown = 2f;
        mMaxHpIncrease = 0.3f;
        mPropertyIncrease = 0.2f;
        mDuration = 10f;

        SkillType = ESkillType.Berserker;

        // Fixed description values that GetDescriptionParam returns unchanged; Init does not
        // update them.
        mParameters = new object[] { 30, 20, 10};
    }
	
	public override object[] GetDescriptionParam()
	{
        return mParameters;
	}

	public override void Apply(GameUnit unit)
	{
		// A unit gets at most one berserker passive. A repeat Apply only recomputes that passive's
		// amounts from the current rates.
		if(!unit.mPassiveSkillManager.IsExist(ESkillType.Berserker))
		{
			PassiveBerserkerSkill invincibleSkill = new PassiveBerserkerSkill(this);
       		unit.mPassiveSkillManager.AddSkill(invincibleSkill);
		}
		else 
		{
			unit.mPassiveSkillManager.Recalcuate(ESkillType.Berserker);
		}
	}	

    public int IncreaseHp(int hp)
    {
       return (int)Mathf.Ceil(hp * mMaxHpIncrease);
    }
	
	public float IncreaseProperty(float prop)
	{
		// Rounds up: a base stat of 37 at rate 0.2 gives ceil(7.4) = 8.
		return Mathf.Ceil(prop * mPropertyIncrease);
    }

    public override void Init(SkillSetting setting)
    {
        base.Init(setting);
        BerserkerSkillSetting berserker = setting as BerserkerSkillSetting;
        mMaxHpIncrease = berserker.m_HpIncrease;
        mPropertyIncrease = berserker.m_PropertyIncrease;
        mDuration = berserker.m_Duration;
        mChance = berserker.m_Chance;
    }
}
