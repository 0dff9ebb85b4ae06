/// <summary>
/// Another player's data, as its client uploaded it at login (PlayerLoginRequest) and the server
/// passes it on in PlayerInfo: int level, int experience, int skill points total, int taken
/// skill, SKILL_NUM bytes of skill points, the weapon (EquipSaveData) and the accessories (int each).
/// </summary>
public class RemoteSerializedPlayer : SerializedPlayer
{
	protected RemotePlayer mOwner;

	public static void UploadData(BytesBuffer bb, SerializedPlayer player)
	{
		bb.AddInt(player.mLevel);
		bb.AddInt(player.mExperience);
		bb.AddInt(player.mTotalPointNum);
		bb.AddInt(player.TakedSkill);
		for (int i = 0; i < SKILL_NUM; i++)
		{
			bb.AddByte(player.mSkillPoints[i]);
		}
		UploadEquipment(bb, player.mEquipments);
	}

	public void DownloadData(BytesBuffer bb)
	{
		mLevel = bb.ReadInt();
		mExperience = bb.ReadInt();
		mTotalPointNum = bb.ReadInt();
		TakedSkill = bb.ReadInt();
		for (int i = 0; i < SKILL_NUM; i++)
		{
			mSkillPoints[i] = bb.ReadByte();
		}
		DownloadEquipment(bb, mEquipments);
	}

	public static void UploadEquipment(BytesBuffer bb, UnitEquipment equipment)
	{
		equipment.mWeapon.UploadData(bb);
		foreach (EqType accessory in equipment.mAccessory)
		{
			bb.AddInt((int)accessory);
		}
	}

	public static void DownloadEquipment(BytesBuffer bb, UnitEquipment equipment)
	{
		equipment.mWeapon.Read(bb);
		for (int i = 0; i < equipment.mAccessory.Length; i++)
		{
			equipment.mAccessory[i] = (EqType)bb.ReadInt();
		}
	}

	public void SetOwner(RemotePlayer owner)
	{
		mOwner = owner;
	}

	protected override SkillTree GetSkillTree()
	{
		return mOwner.GetSkillTree();
	}
}
