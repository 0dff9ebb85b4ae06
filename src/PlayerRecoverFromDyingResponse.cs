/*
 * Decodes a recover-from-dying message into protected fields: the player ID, then the HP and
 * shield values, each read as an int.
 */
using UnityEngine;

public class PlayerRecoverFromDyingResponse : Response
{
        // 需要恢复的玩家ID
        protected int m_playerId;
        // 生命值
        protected int m_hp;
        // 护盾值
        protected int m_shield;

        public PlayerRecoverFromDyingResponse()
        {
        }

        public override void ReadData (byte[] data)
        {
            BytesBuffer buffer = new BytesBuffer(data);
            m_playerId = buffer.ReadInt();
            m_hp = buffer.ReadInt();
            m_shield = buffer.ReadInt();
        }

        public override void ProcessLogic()
        {
        }
}
