/*
 * Respawns a player at a server-chosen spawn point. The local player is respawned and restored,
 * made invincible in FFA, and has the lobby's kill tracking reset. A remote player is respawned,
 * set idle, restored and, in FFA, also made invincible.
 */
using UnityEngine;

    class PlayerRebirthResponse : Response
    {
            protected int playerID;
            protected short spawnPointIndex;

            public PlayerRebirthResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerID = buffer.ReadInt();
                // The spawn point index arrives as a short and is widened to int for
                // ReSpawnAtPoint.
                spawnPointIndex = buffer.ReadShort();
            }

            public override void ProcessLogic()
            {
                int localChannelId = Lobby.GetInstance().GetChannelID();
                if (playerID == localChannelId)
                {
                    LocalPlayer localPlayer = LocalPlayer.GetInstance();

                    // 重生主角
                    localPlayer.ReSpawnAtPoint((int)spawnPointIndex);

                    // 恢复血量护盾
                    // 玩家的辅助会随之恢复
                    localPlayer.Rebirth();

                    // 无敌期
                    if(GameApp.GetInstance().GetGameMode().ModePlay == Mode.FreeForAll)
                        localPlayer.BecomeInvin(true);

                    // Clearing the potential-kill list and setting WhoKilledMe to -1 drops the
                    // previous life's kill bookkeeping.
                    Lobby.GetInstance().CleanPotentialKilledList();
                    Lobby.GetInstance().WhoKilledMe = -1;

                } else
                {
                    RemotePlayer remotePlayer =
                        GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(playerID);

                    if (remotePlayer != null)
                    {
                        remotePlayer.ReSpawnAtPoint((int)spawnPointIndex);
                        // Unlike the local branch, the remote player is forced into PLAYER_IDLE
                        // after moving and before Rebirth.
                        remotePlayer.ReplayState(Player.PLAYER_IDLE);
                        remotePlayer.Rebirth();
                        if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.FreeForAll)
                            remotePlayer.BecomeInvin(true);
                    }
                }
            }

    }
