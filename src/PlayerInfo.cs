/*
 * Holds per-player data read from the network. PlayerInfo.CreateFrom reads its fixed fields in
 * order, then one serialized player, then a fixed number of serialized assistants, each consuming
 * bytes from the same buffer in turn. AsistantInfo is a separate record that reports its own
 * serialized size.
 */
using UnityEngine;

public class AsistantInfo
{
    public byte mType;
    public string mName;
    public int mLevel;
    public int mExperience;
    public int mLoyalty;
    public int mLoyaltyLevel;
    public byte mTeamSkill;
    public byte mColorTeamSkill;

    public AsistantInfo()
    {
        mType = 255;
        mName = "none";
        mLevel = 0;
        mExperience = 0;
        mLoyalty = 0;
        mLoyaltyLevel = 0;
    }

    /// <summary>
    /// Size is a fixed 19 bytes plus the encoded length of the name, which defaults to "none".
    /// </summary>
    public int GetSize()
    {
        return 19 + BytesBuffer.GetStringByteLength(mName);
    }
}

public class PlayerInfo
{
    public int channelID;
    public string roleName;
    public byte seatID;
    public byte useType;
    public int hp;
    public int maxhp;
    public RemoteSerializedPlayer serializedPlayer;
    public RemoteSerializedAssistant[] assistants = new RemoteSerializedAssistant[Global.MAX_ASSISTANT_NUM];

    public PlayerInfo() { }

    public static PlayerInfo CreateFrom(BytesBuffer bb)
    {
        PlayerInfo info = new PlayerInfo();
        info.channelID = bb.ReadInt();
        info.roleName = bb.ReadString();
        info.seatID = bb.ReadByte();
        info.useType = bb.ReadByte();
        info.hp = bb.ReadInt();
        info.maxhp = bb.ReadInt();
        info.serializedPlayer = new RemoteSerializedPlayer();
        info.serializedPlayer.DownloadData(bb);
        // Exactly Global.MAX_ASSISTANT_NUM assistants are read, so every array slot is filled and
        // the buffer must hold that many.
        for (int i = 0; i < Global.MAX_ASSISTANT_NUM; ++i)
        {
            RemoteSerializedAssistant assistant = new RemoteSerializedAssistant();
            assistant.DownloadData(bb);
            info.assistants[i] = assistant;
        }
        // For use type 1 the seat number is appended to the name; for example, name "A" with seat
        // 3 becomes "A3".
        if (info.useType == 1)
        {
            info.roleName += info.seatID;
        }
        return info;
    }
}
