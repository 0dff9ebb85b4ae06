/*
 * Handles a kill report. If the local user died, it records the killer and replays death on the
 * local player or an assistant. Otherwise it notes the victim as a potential kill, flagged when
 * the local user was the killer.
 */
using UnityEngine;

class PlayerKillPlayerResponse : Response
{
    protected int killerID;
    protected int killedID;
    protected byte killedAssisterID;

    public PlayerKillPlayerResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        killerID = buffer.ReadInt();
        killedID = buffer.ReadInt();
        // 0 means the player itself was killed; a value N selects assistant index N-1.
        killedAssisterID = buffer.ReadByte();
    }

    public override void ProcessLogic()
    {
        Player player = null;

        if (Lobby.GetInstance().GetChannelID() == killedID)  //If I am killed
        {
            player = LocalPlayer.GetInstance();

            if (killedAssisterID == 0)
                Lobby.GetInstance().WhoKilledMe = killerID;  //The last one who kill me
            
        }
        else
        {
            // Only the local player's units have death replayed here; for others, only a player
            // death (value 0) is recorded.
            if (killedAssisterID == 0)
            {
                bool isKillByMe = Lobby.GetInstance().GetChannelID() == killerID;
                Lobby.GetInstance().AddPotentialKilledOne(killedID, isKillByMe);  
            }

        }
        if (player != null)
            KillPlayer(player, killedAssisterID); 

    }

    void KillPlayer(Player player, int assitantid)
    {
        if (assitantid == 0)
            player.ReplicateStartDead();
        else
        {

            Assistant pAssistant = player.GetAssistant(assitantid - 1);
            // 辅助角色只有存活状态下才接受控制
            // 禁止辅助战友死亡干扰
            if (pAssistant != null && pAssistant.InPlayingState())
                pAssistant.ReplicateStartDead();
        }
    }

}
