/*
 * Holds a role's saved state (name, level, experience, equipment, revive data), with a copy method
 * and virtual hooks whose base versions return zero.
 */
using UnityEngine;

public class SerializedRole  {
	public string mName;
	public int mLevel = 1;
	public int mExperience;
	public UnitEquipment mEquipments = new UnitEquipment();
	public byte mType;
	public bool isReadyToFight;
	public double mReviveTime;
	public ReviveTimeMange mReviveTimeMange = new ReviveTimeMange();
	
	public SerializedRole()
	{
		// Starts the type at 255, the byte maximum, rather than the default 0.
		mType = 255;
	}

	public void RemoveEquipments()
	{
		// Clears only accessory slots 0 to 2.
		for(int i = 0; i < 3; ++i)
		{
			mEquipments.mAccessory[i] = EqType.NONE;
		}
	}

	public virtual void Init()
	{
	}
	
	public SerializedRole Clone()
	{
		// Every field but mReviveTimeMange is copied, so the copy keeps its fresh initializer
		// value.
		SerializedRole newRole = new SerializedRole();
		newRole.mType = this.mType;
		newRole.mName = this.mName;
		newRole.mLevel = this.mLevel;
		newRole.mExperience = this.mExperience;
		newRole.mEquipments.DeepCopy(this.mEquipments);
		newRole.isReadyToFight = this.isReadyToFight;
		newRole.mReviveTime = this.mReviveTime;
		return newRole;
	}
	
	public virtual void Reset()
	{
	}
	public virtual int GetParam(EParamName param, int modify = 0)
	{
		Debug.Log("Parent GetParam");
		return 0;
	}

	public virtual float GetHpSkillRate()
	{
		return 0;
	}

	public virtual float GetAttackSkillRate()
	{
		return 0;
	}
}
