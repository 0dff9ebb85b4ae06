/*
 * Holds the tunable values of an active skill used by players and creatures, fills them from one
 * of three configuration sources, and tracks range and cooldown at runtime. Each Init overload
 * copies its source's fields, turns the auto-target turn speed from degrees into radians, then
 * calls LateInit. LateInit reads the owner's attack range and caches its square, so SetOwner has
 * to run before any Init. Upgrade re-runs the creature Init and adds per-level bonuses on top.
 * Update advances the cooldown clock each frame, ResetCoolDown restarts it on use, and IsCoolDown
 * compares it with CoolDown scaled by the owner's cooldown ratio.
 */
using System;
using UnityEngine;

public abstract class ICharacterSkill : Skill 
{
	protected GameUnit mOwner = null;
	public float mCoolDown;

	// some attributes needed for unit skill
	public float CoolDown 
	{
		get { return mCoolDown; }
		set { mCoolDown = value; }
	}
	// used for updating
	public float ExtraSpeedRatio = 0;
	public bool CanCauseHitState = true;
	public float HitInterval = 5.0f;
	public int AttackNum = 1;
	public float CollisionRadius { get; set; }
	
	public float AutoTargetSpeed;
	public Vector2 AutoTargetTime;
	public float ComboStartTime;
	public float AutoTargetRadianSpeed;
	public float AttackReinforce { get; set; }

	public EPushForceDecay PushDecayType;
	public float PushForce;
	public float PushDecayTime;
	public float Duration; // time last to stay in the state	
	public float BuffProbability;
	public BuffInfo[] BuffInfo;

	public Vector2 AttackCheckRange { get; set; }
	public bool ForceTargetPosition;
	
	public float EndAutoTargetPoint { get; set; }
	public EPushDirection PushDirection;
	public float TimeOfAnimatorChange;
	public string VFXName;
	
	public ESoundName Sound = ESoundName.sound_none;
	public float SoundVolume = 1.0f;
	public float LastUsedTime = -999.0f;
	/// <summary>
	/// Counts seconds since ResetCoolDown and is advanced by Update. It starts at 999, so a new
	/// skill reports ready at once unless its scaled CoolDown exceeds 999 seconds.
	/// </summary>
	public float mCoolDownTime = 999.0f;
	public Vector2 InputCheckRange = new Vector2(0.0f, 1.0f);
	public PlayerState mPlayerState;
	public CreatureState mCreatureState;
	public float AnimatorSpeedWhenHit = 1.0f;
	public bool IsFloatingAttack { get; set; }
	
	public byte PointNum { get; set; }
	public int Level = 1;

	/// <summary>
	/// Set only by LateInit from the owner's parameters. mRangeSqr holds its square so the position
	/// overloads can compare squared distances without a square root.
	/// </summary>
	protected float mRange;
	protected float mRangeSqr;
	
	/// <summary>
	/// Takes a distance already computed by the caller and uses a strict comparison. The squared
	/// overloads below accept equality.
	/// </summary>
	public bool IsInRange(float distance)
	{
		return distance < mRange;
	}

	public bool IsInRange(Vector3 position)
	{
		return (mOwner.GetPosition() - position).sqrMagnitude <= mRangeSqr;
	}
	
	public bool IsInRange(GameUnit target)
	{
		// A null target is never in range.
		if(target != null)
			return mOwner.DistanceToSqr(target) <= mRangeSqr;
		return false;
	}

	public virtual void Init(FightElement fightElement)
	{
		// This overload always marks the skill as a player normal attack and leaves CoolDown at
		// whatever value it already had.
		SkillType = ESkillType.PlayerNormalAttack;
		CollisionRadius = fightElement.m_Radius;
		PushForce = fightElement.m_Force;
		AttackCheckRange = fightElement.m_AttackCheckRange;
		InputCheckRange = fightElement.m_InputCheckRange;
		ComboStartTime = fightElement.m_CancelCheckRange.x;
		AutoTargetSpeed = fightElement.m_AutoTargetRotateAngular;
		EndAutoTargetPoint = fightElement.m_EndAutoTargetPoint;
		HitInterval = fightElement.m_CheckTimerInterval;
		IsFloatingAttack = fightElement.isFloatingAttack;
		AnimatorSpeedWhenHit = fightElement.AnimatorSpeedWhenHit;
		TimeOfAnimatorChange = fightElement.TimeOfAnimatorChange;
		
		// Reinforcement is fixed at 1 here, so CalculateDamage uses the owner's plain attack power
		// for these attacks.
		AttackReinforce = 1;
		AutoTargetRadianSpeed = AutoTargetSpeed * Mathf.Deg2Rad;

		LateInit();
	}
	
	public virtual void Init( SkillSetting setting)
	{
		// Reads the fields of InitiativeSkillSetting, so the setting passed in is expected to be
		// that type.
		InitiativeSkillSetting skill = setting as InitiativeSkillSetting;
		CoolDown = skill.m_ColdDownTime;
		HitInterval = skill.m_TimeInterval;
		CollisionRadius = skill.m_Radius;
		AttackCheckRange = skill.m_AttackCheckRange;
		AttackReinforce = skill.m_ReinForcement;
		EndAutoTargetPoint = skill.m_EndAutoTargetPoint;
		AutoTargetSpeed = skill.m_AutoTargetRotateAngular;
		IsFloatingAttack = skill.m_IsFloatingAttack;
		PushForce = skill.m_PushForce;

		// additional handle
		PointNum = 0;

		AutoTargetRadianSpeed = AutoTargetSpeed * Mathf.Deg2Rad;

		LateInit();

	}
	
	public virtual void Init( CreatureSkillInfo info )
	{
		CoolDown = info.CoolDown;
		Duration = info.Duration;
		HitInterval = info.TimeInterval;
		CollisionRadius = info.CollisionRadius;
		AttackCheckRange = info.m_AttackCheckRange;
		AutoTargetSpeed = info.AutoTargetSpeed;
		AutoTargetTime = info.AutoTargetTime;
		ComboStartTime = info.ComboStartTime;
		AttackReinforce = info.Reinforce;
		AttackNum = info.AttackNum;
		PushDecayType = info.PushForce.DecayType;
		PushForce = info.PushForce.m_Force;
		PushDecayTime = info.PushForce.DecayTime;
		BuffProbability = info.BuffProbability;
		// Existing BuffInfo objects are reused and refilled by CopyFrom when the count matches.
		// Otherwise a new array of fresh objects is built. A null or empty source leaves the skill
		// with no buffs.
		if (info.Buff != null && info.Buff.Length > 0)
		{
			if (BuffInfo == null || BuffInfo.Length != info.Buff.Length) 
			{
				BuffInfo = new BuffInfo[info.Buff.Length];
				for(int i = 0; i < info.Buff.Length; ++i) 
				{
					BuffInfo[i] = new BuffInfo();
				}
			}
			for(int i = 0; i < info.Buff.Length; ++i) 
			{
				BuffInfo[i].CopyFrom(info.Buff[i]);			
			}
		}
		else 
		{
			BuffInfo = null;
		}
		IsFloatingAttack = info.IsFloatingAttack;
		ForceTargetPosition = info.ForceTargetPosition;
		AutoTargetRadianSpeed = AutoTargetSpeed * Mathf.Deg2Rad;
		LateInit();
	}

	public virtual void LateInit()
	{
		if (IsRangeSkill())
		{
			mRange = mOwner.GetParam(EParamName.ATTACK_RANGE);
		}
		else
		{
			mRange = mOwner.GetParam(EParamName.MELEE_ATTACK_RANGE);
		}
		mRangeSqr = mRange * mRange;
	}

	public virtual void Upgrade(CreatureSkillInfo info, int level)
	{
		// Re-initialising from the base info first means bonuses never compound across repeated
		// upgrades: each call starts again from level 1 values.
		Init(info);
		
		Level = level;
		if (level > 1)
		{
			// Level 1 gets no bonus, so each bonus is multiplied by level minus one. Example:
			// level 3, base CoolDown 10 and a level-up CoolDown of -1 give 10 + 2 × -1 = 8.
			level--;
			CoolDown += level * info.SkillLevelUp.CoolDown;
			CollisionRadius += level * info.SkillLevelUp.CollisionRadius;
			PushForce += level * info.SkillLevelUp.m_Force;
			AttackReinforce += level * info.SkillLevelUp.Reinforce;
			AttackNum += level * info.SkillLevelUp.AttackNum;
			if (BuffInfo != null && info.SkillLevelUp.Buff != null)
			{
				// Only buffs present in both arrays get bonuses. Extra entries on either side keep
				// their values.
				int buffnum = Mathf.Min(BuffInfo.Length, info.SkillLevelUp.Buff.Length);
				for (int i = 0; i < buffnum; i++)
				{
					BuffInfo[i].Parameter1 += level * info.SkillLevelUp.Buff[i].Parameter1;
					BuffInfo[i].Parameter2 += level * info.SkillLevelUp.Buff[i].Parameter2;
					BuffInfo[i].Parameter3 += level * info.SkillLevelUp.Buff[i].Parameter3;
				}
			}
		}
	}
	
	// get skill's reinforcement, can be by level or skillmorecount
	public virtual float GetAttackReinforce()
	{
		return AttackReinforce;
	}
	
	public virtual ESkillType GetSkillType()
	{
		return SkillType;
	}

	public BuffInfo[] GetBuffInfos()
	{
		// BuffProbability acts as a chance between 0 and 1 per call. On success the skill's own
		// array is returned, so callers share the same BuffInfo objects.
		if(UnityEngine.Random.value < BuffProbability)
		{
			return BuffInfo;
		}
		return null;
	}

	public bool CanAutoTurn(float percent)
	{
		// Turning toward the target is allowed only while the attack's progress has not passed
		// EndAutoTargetPoint.
		return percent <= EndAutoTargetPoint;
	}

	//get damage to cause on the player
	public int CalculateDamage(GameUnit skillOwner, GameUnit target)
	{
		// Example: attack power 100, reinforce 1.5, defense 40 and a defense coefficient of 0.5
		// give 150 - 20 = 130. A negative result becomes 0, and the int cast truncates fractions.
		float damage = skillOwner.AttackPower * AttackReinforce;
		damage -= target.DefensePower * GameWorld.GetInstance().GetDefenseCoefficient();
		return damage < 0 ? 0 : (int)damage;
	}
	
	public virtual bool IsCoolDown()
	{
		return mCoolDownTime >= CoolDown * ColdDownRatio() ;
	}
	
	public float GetCoolDownAmount()
	{
		// Returns the elapsed fraction of the scaled cooldown; for example, 3 of 6 seconds gives
		// 0.5. The value is not clamped and keeps growing past 1 once the skill is ready.
		return (mCoolDownTime / (CoolDown * ColdDownRatio()));
	}
	
	public void ResetCoolDown()
	{
		LastUsedTime = Time.time;
		mCoolDownTime = 0;
	}
	
	public void FinishCoolDown()
	{
		// Jumps the clock to 99 seconds. This makes IsCoolDown true whenever the scaled CoolDown
		// is at most 99.
		mCoolDownTime = 99;
	}

	public virtual void Apply(GameUnit target)
	{

	}
	
	public virtual void Do(GameUnit unit)
	{

	}
	
	public virtual void Start(GameUnit unit) 
	{

	}
	
	public virtual void Update()
	{
		// Players and assistants in a team combo recover four times faster: one second of frame
		// time adds four seconds to the clock.
		if (mOwner != null && mOwner.IsInTeamCombo 
			&&(mOwner.GameUnitType == EGameUnitType.PLAYER 
			|| mOwner.GameUnitType == EGameUnitType.ASSISTANT))
		{
			mCoolDownTime +=  Time.deltaTime * 4 ;
		}
		else
		{
			mCoolDownTime +=  Time.deltaTime;
		}
	}

	public virtual void End()
	{
	}
	
	public virtual void Clear()
	{
	}

	public virtual object[] GetDescriptionParam()
	{
		return null;
	}
	
	public virtual bool IsFinish()
	{
		return false;
	}
	
	public virtual void SetOwner(GameUnit unit)
	{
		mOwner = unit;
	}
	
	private float ColdDownRatio()
	{
		// Without an owner the cooldown is used unscaled.
		return mOwner != null ? mOwner.SkillCoolDownRatio : 1;
	}

	public virtual Vector3 GetHitDirection(GameUnit target)
	{
		return Vector3.zero;
	}

}
