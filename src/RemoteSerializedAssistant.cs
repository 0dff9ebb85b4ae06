/// <summary>
/// One of another player's fighting assistants, as uploaded at login: byte type (255 = an empty
/// slot, nothing follows), string name, int name id, int level, int experience, byte stars, int
/// team skill, int colour team skill, then its equipment as RemoteSerializedPlayer writes it.
/// </summary>
public class RemoteSerializedAssistant : SerializedAssistant
{
	protected RemotePlayer mOwner;

	public static void UploadData(BytesBuffer bb, SerializedAssistant assistant)
	{
		if (assistant == null || assistant.mType == 255)
		{
			bb.AddByte(255);
			return;
		}
		bb.AddByte(assistant.mType);
		bb.AddString(assistant.mName ?? string.Empty);
		bb.AddInt(assistant.mNameId);
		bb.AddInt(assistant.mLevel);
		bb.AddInt(assistant.mExperience);
		bb.AddByte(assistant.mStarsLevel);
		bb.AddInt(assistant.mTeamSkill);
		bb.AddInt(assistant.mColorTeamSkill);
		RemoteSerializedPlayer.UploadEquipment(bb, assistant.mEquipments);
	}

	public void DownloadData(BytesBuffer bb)
	{
		mType = bb.ReadByte();
		if (mType == 255)
		{
			return;
		}
		mName = bb.ReadString();
		mNameId = bb.ReadInt();
		mLevel = bb.ReadInt();
		mExperience = bb.ReadInt();
		mStarsLevel = bb.ReadByte();
		mTeamSkill = bb.ReadInt();
		mColorTeamSkill = bb.ReadInt();
		RemoteSerializedPlayer.DownloadEquipment(bb, mEquipments);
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
