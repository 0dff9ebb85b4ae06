/*
 * Decodes a shield-recovery message of three ints, in order: player ID, current shield and maximum
 * shield.
 */
using UnityEngine;

public class PlayerShieldRecoveryResponse : Response
{
        // 玩家ID
    protected int playerID;
        // 当前护盾值
    protected int m_Shield;
    // 护盾的最大值
    protected int m_MaxShield;

        public PlayerShieldRecoveryResponse()
        {
        }

        public override void ReadData (byte[] data)
        {
            BytesBuffer buffer = new BytesBuffer(data);
            playerID = buffer.ReadInt();
            m_Shield = buffer.ReadInt();
            m_MaxShield = buffer.ReadInt();
        }

        public override void ProcessLogic()
        {
        }
}
