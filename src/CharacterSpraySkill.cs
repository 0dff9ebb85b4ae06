/*
 * Implements a stay skill that emits a spray. Start takes a spray bullet from the object pool,
 * configures its growth time, hold time and length, activates it for the unit and registers hit
 * detection. Init loads these values and sets Duration to the hold time plus the growth time.
 */
using UnityEngine;

public class CharacterSpraySkill : StaySkill
{

    private float mChangeDuration;
    private float mMaxKeepDuration;
    private float mMaxLength;

    public CharacterSpraySkill():
        base()
    {
        LastUsedTime = -9999.0f;
        CoolDown = 2.0f;

        SkillType = ESkillType.Spray;

        mChangeDuration = 1.0f;
        mMaxKeepDuration = 4.0f;
        mMaxLength = 8.0f;

        mIgnoreDuration = true;
        AttackNum = 99;
    }

    public override void Start(GameUnit unit)
    {
        base.Start(unit);
        // If the pool returns null, nothing is emitted and only an error is logged.
        GameObject go = ObjectPool.sGetInstance().Allocate(PrefabName.SPRAY_BULLET, false);
        if (go != null)
        {
            // Unparents the pooled object so that it sits at the scene root.
            go.transform.parent = null;
            Spray spray = go.GetComponentInChildren<Spray>();
            spray.m_IncreaseDuration = mChangeDuration;
            spray.m_KeepMaxDuration = mMaxKeepDuration;
            // The configured length is doubled. For example, 8 becomes 16.
            spray.m_MaxLength = mMaxLength * 2;
            spray.Active(unit);
            AddHitDetection(go, 99.0f);
        }
        else
        {
            Debug.LogError("Failed to emit spray bullet!");
        }
    }
	
	public override void Init(SkillSetting setting)
	{
		base.Init(setting);
		SpraySkillSetting sharpTeethSkillSetting = setting as SpraySkillSetting;
		mChangeDuration = sharpTeethSkillSetting.m_ChangeDuration;
		mMaxKeepDuration = sharpTeethSkillSetting.m_MaxKeepDuration;
		mMaxLength = sharpTeethSkillSetting.m_MaxLength;
		
		// For example, a hold time of 4 plus a growth time of 1 gives a Duration of 5.
		Duration = mMaxKeepDuration + mChangeDuration;
	}
}
