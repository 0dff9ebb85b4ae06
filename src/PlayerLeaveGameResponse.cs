/*
 * Removes a departing player. Another player is removed from the player-list UI and from the
 * world, and catch-flag teams are re-tuned to the new count. If the ID is the local user's, the
 * team UI returns to the lobby when the list is active.
 */
using UnityEngine;

    class PlayerLeaveGameResponse : Response
    {
            protected int playerID;
            protected int playerNum;

            public PlayerLeaveGameResponse()
            {
                
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerID = buffer.ReadInt();
                // The count arrives as a single byte and is widened to int.
                playerNum = buffer.ReadByte();
            }

            public override void ProcessLogic()
            {
                if (Lobby.GetInstance().GetChannelID() != playerID)
                {
                    if (UIPlayerList.IsActive())
                    {
                        UIPlayerList.sInstance.RemovePlayerInfo(playerID);
                    }
                    GameApp.GetInstance().GetGameWorld().RemoveRemotePlayer(playerID);
                    // Re-tuning needs a battle in progress, catch-flag mode and at least 2
                    // players. The local player and every non-null remote player get the same
                    // count.
                    if (GameStateController.sGetInstance().IsInBattle() && GameApp.GetInstance().GetGameMode().IsCatchFlagMode() && playerNum >= 2)
                    {
                        LocalPlayer.GetInstance().TuneOnlineTeam(playerNum);
                        foreach (RemotePlayer remotePlayer in GameWorld.GetInstance().GetRemotePlayers())
                        {
                            if (remotePlayer != null)
                            {
                                remotePlayer.TuneOnlineTeam(playerNum);
                            }
                        }
                    }
                }
                else if ( UIPlayerList.IsActive())
                {
                    UITeam.m_instance.EnterLobby();
                }
            }

    }
