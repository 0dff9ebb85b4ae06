/*
 * Keeps the passive skills attached to one unit, grouped by skill type, along with the running
 * bonus totals those skills add and remove through the Increase methods. AddSkill computes a
 * skill's improvement and files it. Active and Update then run the first valid skill of each type.
 * The ActiveAfter hooks and the damage-rate queries dispatch to the first entry of the matching
 * type. RemoveSkill only queues a skill and LateUpdate applies the removal. The Get methods add
 * the separately set Improved properties to the totals, and Clean resets everything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PassiveSkillManager
{
	private GameUnit owner;
	
	/// <summary>
	/// Totals of the bonuses that passive skills add and remove through the Increase methods; Clean
	/// sets them to zero.
	/// </summary>
	private int mImproveMaxHp;
	private float mImproveAttackPower;
	private float mImproveAttackSpeed;
	private float mImproveDefensePower;
	private float mImproveMoveSpeed;
    private float mLastImprovedDefensePower;
    /// <summary>
    /// Defense bonus copied from mImproveDefensePower in ReCalculateAll. For remote units in
    /// multiplayer it is used in place of the local total.
    /// </summary>
    public float RemoteImprovedDefensePower;
	
	/// <summary>
	/// A type may hold several entries, for example team skills from different owners, but most
	/// lookups use only the first entry.
	/// </summary>
	private Dictionary<ESkillType, List<PassiveSkill>> mSkills = new Dictionary<ESkillType, List<PassiveSkill>>();

    private float mSkillColdDownRatio = 1f;

    /// <summary>
    /// Skills queued by RemoveSkill; LateUpdate removes them from mSkills.
    /// </summary>
    private List<PassiveSkill> mToRemoveSkills = new List<PassiveSkill>();

    /// <summary>
    /// -1 means no struggle skill has been registered yet.
    /// </summary>
    private float defaultStruggleTime = -1f;
    protected float lastStruggleTime = -9999f;

    /// <summary>
    /// Default of 1.5, which Clean restores.
    /// </summary>
    public float criticalMultiAttack { get; set; } = 1.5f;
    public int ImprovedHp { get; set; }
    public int ImprovedAttackPower { get; set; }
    public int ImprovedDefensePower { get; set; }
    public float ImproveCritProbability { get; set; }

    public float DebuffTimeRate { get; set; } = 1f;

    public PassiveSkillManager(GameUnit _owner)
    {
        this.owner = _owner;
    }


	// add a skill to owner
	public void AddSkill(PassiveSkill passiveSkill)
    {
		ESkillType porpertyType = passiveSkill.SkillType;		
		if (!mSkills.ContainsKey(porpertyType))
        {				
			mSkills.Add(porpertyType, new List<PassiveSkill>());
		}
		
		// The improvement is computed before the skill joins the list, so its values are ready for
		// any later Active or Update.
		passiveSkill.CalculateImprovement(this);
		
		mSkills[porpertyType].Add(passiveSkill);

        if (passiveSkill.SkillType == ESkillType.TeamStruggleSkill)
        {
            // Only the first struggle skill added after construction or ResetStruggleTime records
            // its cooldown and start time; later ones leave them unchanged.
            if (defaultStruggleTime < 0f)
            {
                TeamStruggleSkill struggleSkill = passiveSkill as TeamStruggleSkill;
                defaultStruggleTime = struggleSkill.CoolDown;
                lastStruggleTime = struggleSkill.StartTime;
            }
        }
	}

    public void ResetStruggleTime()
    {
        defaultStruggleTime = -1f;
        lastStruggleTime = -9999f;
    }
    //recalculate all skills
    public void ReCalculateAll()
    {
		//recalculate all skills
		foreach (ESkillType skillType in mSkills.Keys)
        {
			foreach (var passiveSkill in mSkills[skillType])
            {
                if (passiveSkill.IsValid(this))
                {
                    passiveSkill.CalculateImprovement(this);
                }
			}
		}

        // Takes a snapshot of the local defense total to serve as the remote value.
        RemoteImprovedDefensePower = mImproveDefensePower;
    }
	
	//recalculate the specific skill type skill
	public void Recalcuate(ESkillType skillType)
    {	
		// Does nothing for types that were never added.
		if(IsExist(skillType))
        {
			foreach(var passiveSkill in mSkills[skillType])
            {
                if (passiveSkill.IsValid(this))
                {
                    passiveSkill.CalculateImprovement(this);
                }
			}			
		}
	}
	
	public bool IsExist(ESkillType skillType)
    {
		return mSkills.ContainsKey(skillType);
	}


	public List<PassiveSkill> GetSkillList(ESkillType skillType)
    {
		if(mSkills.ContainsKey(skillType))
        {
			return mSkills[skillType];
		}
        
		// Returns null, not an empty list, for an unknown type.
		return null;
	}

    public bool HasSameOwner(ESkillType skillType, GameUnit gameunit)
    {
        if (!mSkills.ContainsKey(skillType))
        {
            return false;
        }

        // Every entry of the type must be a TeamSkill, because the typed foreach casts each one
        // and throws otherwise.
        foreach (TeamSkill skill in mSkills[skillType])
        {
            if (skill.GetOwner() == gameunit)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsNewTeamSkill(ESkillType skillType)
    {
        return skillType == ESkillType.TeamStruggleSkill;
    }

    public void RemoveSkill(ESkillType skillType, GameUnit gameunit)
    {
        PassiveSkill toRemove = null;

        if (!mSkills.ContainsKey(skillType))
        {
            return;
        }

        // For struggle skills, the first entry from this owner is deactivated and queued.
        if (IsNewTeamSkill(skillType))
        {
            foreach (TeamSkill skill in mSkills[skillType])
            {
                if (skill.GetOwner() == gameunit)
                {
                    skill.Inactive(this);
                    toRemove = skill;
                    break;
                }
            }
        }
        else
        {
            // For other types, the bonus stays in effect while another owner still supplies the
            // same type, so Inactive runs only when this owner is the sole provider. The last
            // matching entry is the one queued.
            bool other = false;

            foreach (TeamSkill skill in mSkills[skillType])
            {
                if (skill.GetOwner() != gameunit)
                {
                    other = true;
                }
            }

            foreach (TeamSkill skill in mSkills[skillType])
            {
                if (skill.GetOwner() == gameunit)
                {
                    if(!other)
                        skill.Inactive(this);
                    toRemove = skill;
                }
            }
        }

        if (toRemove != null)
        {
            // Only queued here; the entry leaves mSkills in LateUpdate.
            mToRemoveSkills.Add(toRemove);
        }
    }

	public void Init()
    {
	}

	public GameUnit GetOwner()
    {
		return owner;
	}

	public void Clean()
    {
		mImproveMaxHp = 0;
		mImproveAttackSpeed = 0f;
		mImproveAttackPower = 0f;
		mImproveDefensePower = 0f;
        RemoteImprovedDefensePower = 0f;
        mLastImprovedDefensePower = 0f;
		mImproveMoveSpeed = 0f;
		
		// The removal queue and the struggle times are left as they are; ResetStruggleTime clears
		// the struggle times.
		mSkills.Clear();

        ImprovedHp = 0;
        ImprovedAttackPower = 0;
        ImprovedDefensePower = 0;
        ImproveCritProbability = 0f;

        DebuffTimeRate = 1f;
        criticalMultiAttack = 1.5f;

        mSkillColdDownRatio = 1f;
	}
	
	public void Active()
    {
		foreach (ESkillType skill in mSkills.Keys)
        {
			foreach (var passiveSkill in mSkills[skill])
            {
                // Only the first valid skill of each type runs, so several entries of one type
                // don't stack their bonuses.
                if (passiveSkill.IsValid(this))
                {
                    passiveSkill.Active(this);
                    break;
                }
			}
		}
	}
	
	public void Update()
    {
        foreach (ESkillType skill in mSkills.Keys)
        {
            foreach (var passiveSkill in mSkills[skill])
            {
                // Follows the same first-valid rule as Active on every call.
                if(passiveSkill.IsValid(this))
                {
                    passiveSkill.Update(this);
                    break;
                }
            }
        }
	}

    public void LateUpdate()
    {
        if (mToRemoveSkills.Count > 0)
        {
            foreach (PassiveSkill skill in mToRemoveSkills)
            {
                if (mSkills.ContainsKey(skill.SkillType))
                {
                    mSkills[skill.SkillType].Remove(skill);

                    // Dropping an empty type makes IsExist return false, and the event hooks check
                    // IsExist before indexing entry 0.
                    if (mSkills[skill.SkillType].Count == 0)
                    {
                        mSkills.Remove(skill.SkillType);
                    }
                }
            }

            mToRemoveSkills.Clear();
        }
    }

    public void ActiveAfterSkill(ESkillType type)
    {
        if (type == ESkillType.Inspire)
        {
            // These two branches index without an IsExist check, so the unit must already hold the
            // skill or the dictionary lookup throws KeyNotFoundException.
            PassiveInspireSkill skill = mSkills[ESkillType.Inspire][0] as PassiveInspireSkill;
            skill.ActiveAfterSkill(this);
        }
        else if (type == ESkillType.Berserker)
        {
            PassiveBerserkerSkill skill = mSkills[ESkillType.Berserker][0] as PassiveBerserkerSkill;
            skill.ActiveAfterSkill(this);
        }

        if (type == ESkillType.TeamDoubleHitsSkill)
        {
            // the double hit skill flag: in the double hit process, no second hit
            if (owner.skillAgain)
                owner.skillAgain = false;
            else
            {
                // When the flag is clear, the first double-hit skill gets its chance to trigger.
                if (IsExist(ESkillType.TeamDoubleHitsSkill))
                {
                    TeamDoubleHitsSkill skill = (TeamDoubleHitsSkill)mSkills[ESkillType.TeamDoubleHitsSkill][0];
                    skill.ActiveAfterSkill(this);
                }
            }
        }
    }

    public void ActiveAfterCritical()
    {
        if (IsExist(ESkillType.TeamFollowUpSkill))
        {
            TeamFollowUpSkill skill = (TeamFollowUpSkill)mSkills[ESkillType.TeamFollowUpSkill][0];
            skill.ActiveAfterCrit(this);
        }
    }

    public void ActiveAfterAttack(float damage)
    {
        if (IsExist(ESkillType.TeamVampirismSkill))
        {
            TeamVampirismSkill skill = (TeamVampirismSkill)mSkills[ESkillType.TeamVampirismSkill][0];
            skill.SuckBlood(this, damage); 
        }
    }

    public void ActiveAfterOnHit(GameUnit attacker, float damage)
    {
        if (IsExist(ESkillType.TeamThornsSkill))
        {
            TeamThornsSkill skill = (TeamThornsSkill)mSkills[ESkillType.TeamThornsSkill][0];
            skill.returnDamage(this, attacker, damage);
        }
    }

    public void ActiveAfterDead()
    {
        if (IsExist(ESkillType.TeamStruggleSkill))
        {
            TeamStruggleSkill skill = (TeamStruggleSkill)mSkills[ESkillType.TeamStruggleSkill][0];
            // The manager keeps the latest struggle start time across skills. A start of 20
            // against a stored 30 is raised to 30 before StartStruggle runs, and any later start
            // the skill sets is stored back.
            if (lastStruggleTime > skill.StartTime)
                skill.StartTime = lastStruggleTime;
            skill.StartStruggle(this);
            if (skill.StartTime > lastStruggleTime)
                lastStruggleTime = skill.StartTime;
        }
    }

    public float GetDamageDecreaseRate(ESkillType damageType)
    {
        // Normal-attack reduction is checked first. A damage type gets at most one rate, or 0 when
        // no matching skill exists.
        if (IsExist(ESkillType.TeamIronBonesSkill) && DamageProperty.IsNormalAttack(damageType))
        {
            TeamIronBonesSkill skill = (TeamIronBonesSkill)mSkills[ESkillType.TeamIronBonesSkill][0];
            return skill.DamageDecreaseRate;
        }
        else if (IsExist(ESkillType.TeamHardSkinSkill) && DamageProperty.IsSkillAttack(damageType))
        {
            TeamHardSkinSkill skill = (TeamHardSkinSkill)mSkills[ESkillType.TeamHardSkinSkill][0];
            return skill.DamageDecreaseRate;
        }

        return 0f;
    }

    public float GetDamageIncreaseRate(ESkillType damageType)
    {

        // Uses the same order as the decrease rate: normal attacks take the ferocity rate and
        // skill attacks the focus rate.
        if (IsExist(ESkillType.TeamFerocitySkill) && DamageProperty.IsNormalAttack(damageType))
        {
            TeamFerocitySkill skill = (TeamFerocitySkill)mSkills[ESkillType.TeamFerocitySkill][0];
            return skill.DamageIncreaseRate;
        }
        else if (IsExist(ESkillType.TeamFocusSkill) && DamageProperty.IsSkillAttack(damageType))
        {
            TeamFocusSkill skill = (TeamFocusSkill)mSkills[ESkillType.TeamFocusSkill][0];
            return skill.DamageIncreaseRate;
        }

        return 0f;
    }
	
	public int GetImproveHp() 
    {
		// Adds the skill-driven total to the separately set ImprovedHp.
		return mImproveMaxHp + ImprovedHp;
	}

	public float GetImproveAttackPower() 
    {
		return mImproveAttackPower + ImprovedAttackPower;
	}

	public float GetImporveDefensePower() 
    {
        // Remote units in multiplayer use the ReCalculateAll snapshot instead of the local total.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && !GetOwner().IsLocal())
        {
            return RemoteImprovedDefensePower + ImprovedDefensePower;
        }
		return mImproveDefensePower + ImprovedDefensePower;
	}	
	
	public float ImproveAttackSpped
    {
		get { return mImproveAttackSpeed; }
	}
	
	public float ImproveMoveSpeed
    {
		get { return mImproveMoveSpeed; }
	}
    /// <summary>
    /// set improve value
    /// </summary>
	public void SetImproveHp(int hp)
    {
		// Overwrites the total, unlike IncreaseMaxHp, which adds to it.
		mImproveMaxHp = hp;
	}
	
	public void SetImproveAttackPower()
    {
	}
	/// <summary>
	/// increase improve value
	/// </summary>
	/// <param name="hp">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void IncreaseMaxHp(int hp)
    {
		mImproveMaxHp += hp;
		// Clamped at 0: a total of 20 after IncreaseMaxHp(-50) becomes 0.
		mImproveMaxHp = mImproveMaxHp < 0 ? 0 : mImproveMaxHp;
	}
	
	public void IncreaseAttackSpped(float speed)
    {
		mImproveAttackSpeed += speed;
		mImproveAttackSpeed = mImproveAttackSpeed < 0 ? 0 : mImproveAttackSpeed;
	}
	
	public void IncreaseAttackPower(float power)
    {
		// Not clamped, so the attack total can go negative.
		mImproveAttackPower += power;
	}

	public void IncreaseDefensePower(float power)
    {
		mImproveDefensePower += power;
		mImproveDefensePower = mImproveDefensePower < 0 ? 0 : mImproveDefensePower;
	}
	public void IncreaseMoveSpeed(float speed)
    {
		mImproveMoveSpeed += speed;
		mImproveMoveSpeed = mImproveMoveSpeed < 0 ? 0 : mImproveMoveSpeed;
	}

    public float GetSkillColdDownRatio()
    {
        return mSkillColdDownRatio;
    }

    public void IncreaseColdDownRatio(float ratio)
    {
        mSkillColdDownRatio += ratio;
        if (mSkillColdDownRatio < 0)
        {
            // Any result below 0 becomes 0.1, so 1 plus -1.2 gives 0.1; a result of exactly 0 is
            // kept.
            mSkillColdDownRatio = 0.1f;
        }
    }
}
