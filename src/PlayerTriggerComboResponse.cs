/*
 * Starts or ends team combo on a player and its playing assistants, based on a network ID and a
 * start flag read from the message.
 */
using UnityEngine;

/// <summary>
/// 玩家发动combo返回
/// </summary>
public class PlayerTriggerComboResponse : Response
{
    // network id
    private NetworkID networkId;
    // combo开始,true : 开始combo，else : 结束combo
    private bool mStart;

    public PlayerTriggerComboResponse()
    {
        
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        networkId = new NetworkID();
        networkId.Read(buffer);
        mStart = buffer.ReadBool();
    }
    public override void ProcessLogic()
    {
        // The player is looked up by the channel ID held inside the network ID.
        Player player = GameWorld.GetInstance().GetPlayerByUserID(networkId.channelId);
        if (player != null)
        {
            // Players in flag mode, or not in a playing state, are left unchanged. Otherwise
            // assistant slots 0 and 1 are updated only when present and playing.
            if (!player.IsFlagMode() && player.InPlayingState())
            {
                player.SetTeamCombo(mStart);

                for (int i = 0; i < 2; ++i)
                {
                    Assistant assist = player.GetAssistant(i);
                    if (assist != null && assist.InPlayingState())
                        assist.SetTeamCombo(mStart);
                }
            }
  
        }
    }
}
