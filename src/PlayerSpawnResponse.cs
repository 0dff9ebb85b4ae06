/*
 * Builds a PlayerInfo from a spawn message. If no remote player with that channel ID exists, it
 * creates one, adds it to the world and to the player list UI when present, and creates it in
 * battle if a battle is running.
 */
using UnityEngine;

/// <summary>
/// 玩家出生返回(比如初次进入游戏或者重生返回)
/// </summary>
class PlayerSpawnResponse : Response
{





    public int channelID;
    public byte seatID;
    public PlayerInfo playerInfo;
    public PlayerSpawnResponse ()
    {
      
    }

    public override void ReadData (byte[] data)
    {

        BytesBuffer buffer = new BytesBuffer(data);
        playerInfo = PlayerInfo.CreateFrom(buffer);
    
        // channelID and seatID are copied out of playerInfo; every other detail stays in that
        // object.
        channelID = playerInfo.channelID;
        seatID = playerInfo.seatID;


    }

    public override void ProcessLogic ()
    {
        Debug.Log("receive player spawn..");
        // A spawn for a channel ID already present is ignored, so duplicates do not create a
        // second remote player.
        bool exists = GameWorld.GetInstance().RemotePlayerExists(channelID);
        if (!exists)
        {
            // player not exists , we create one.
            RemotePlayer newPlayer = new RemotePlayer();
            newPlayer.InitWithRemoteData(playerInfo);
            GameWorld.GetInstance().AddRemotePlayer(newPlayer);

            if (UIPlayerList.sInstance != null)
            {
                UIPlayerList.sInstance.AddPlayerInfo(playerInfo);

            }

            if (GameStateController.sGetInstance().IsInBattle())
            {
                newPlayer.CreateInBattle();
            }
        }


    }


}
