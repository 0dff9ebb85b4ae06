/*
 * Decodes a level-up message holding a player ID int and a level count read as a short, storing
 * both in protected fields.
 */
using UnityEngine;

/// <summary>
/// 角色升级返回
/// </summary>
public class PlayerLevelUpResponse : Response
{
    // 玩家ID
    protected int playerID;
    // 升的级数
    protected short m_Level;

    public PlayerLevelUpResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        playerID = buffer.ReadInt();
        m_Level = buffer.ReadShort();
    }

    public override void ProcessLogic()
    {
    }
}
