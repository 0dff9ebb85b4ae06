/*
 * Handles a death report for a player or assistant. When catchFlag is set and the player itself
 * died, every non-null unit of that player leaves the game. Separately, a player death that the
 * lobby counts as the local user's kill is shown in the kill list.
 */
using UnityEngine;

/// <summary>
/// 辅助/玩家死亡返回
/// </summary>
public class PlayerOnDeadResponse : Response
{
        // 被杀的玩家ID
        protected int m_playerId;
        // 被杀的辅助ID, 如果为0，表示是玩家master
        protected byte assistId;
        protected bool catchFlag = false;

        public PlayerOnDeadResponse()
        {
        }

        public override void ReadData (byte[] data)
        {
            BytesBuffer buffer = new BytesBuffer(data);
            m_playerId = buffer.ReadInt();
            assistId = buffer.ReadByte();
            // catchFlag is the last field, after the assistant byte.
            catchFlag = buffer.ReadBool();
        }

        public override void ProcessLogic()
        {
            if (catchFlag && assistId == 0)
            {
                Player _player = GameWorld.GetInstance().GetPlayerByUserID(m_playerId);
                if (_player != null)
                {
                    GameUnit[] units = _player.GetAllUnits();
                    foreach (GameUnit unit in units)
                    {
                        if (unit != null)
                        {
                            unit.LeaveGame();
                        }
                    }
                }
            }

            // The two checks are independent, so one message can both remove units and update the
            // kill list.
            if (assistId == 0 && Lobby.GetInstance().IsKilledByMe(m_playerId))
            {
                UIMultiplayerPanel.sInstance.m_KillList.DisplayKilledOne(m_playerId); //kill list
            }
        }
}
