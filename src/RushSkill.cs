/*
 * Stores the rush speed and the rotate speeds for its later states, copied from
 * RushAttackSkillInfo.
 */
using UnityEngine;

// BO_MMORPG_QzcsRush
public class RushSkill : ICharacterSkill
{
	public float Speed;
	public float State2AutoRotateSpeed;
	public float State3RotateSpeed;
	/// <summary>
	/// Init does not set this flag, so it stays false unless something sets it.
	/// </summary>
	public bool IgnoreCollision;

	public RushSkill(): base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		RushAttackSkillInfo rushAttackSkillInfo = info as RushAttackSkillInfo;

		Speed = rushAttackSkillInfo.Speed;
		State2AutoRotateSpeed = rushAttackSkillInfo.State2AutoRotateSpeed;
		State3RotateSpeed = rushAttackSkillInfo.State3RotateSpeed;
	}
}
