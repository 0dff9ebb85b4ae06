/*
 * Defines empty hooks a passive skill can override, each given the PassiveSkillManager that runs
 * it; IsValid reports true unless overridden.
 */
using UnityEngine;

public abstract class PassiveSkill : Skill
{
	public virtual void Active(PassiveSkillManager manager)
	{
	
	}
	
	public virtual void Inactive(PassiveSkillManager manager)
	{
	
	}
	
	public virtual void Update(PassiveSkillManager manager)
	{

	}
	
	public virtual void CalculateImprovement(PassiveSkillManager manager)
	{

	}
	
	public virtual bool IsValid(PassiveSkillManager manager)
	{
		return true;
	}
}
