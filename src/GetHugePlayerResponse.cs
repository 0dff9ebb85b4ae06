/*
 * Decides which player becomes the huge flag holder. ReadData reads a status byte, a player count,
 * a player ID and a bool. In the waiting status, ProcessLogic only marks the flag player on the
 * HUD. Otherwise MakePlayerHuge records the ID in the lobby and sets the catch flag true only on
 * the player whose ID matches, false on the rest. It then clears each player's check-hit timer and
 * sets the huge player's units as enemies of the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetHugePlayerResponse : Response 
{
    private const byte BORN_HUGE_PLAYER = 0;
    private const byte WAIT_OT_BORN = 1;
   
    protected byte bornStatus;
    protected int mPlayerID;
	protected int playerNum;
    protected bool IsByVenus;

	public GetHugePlayerResponse() 
    { }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);
        bornStatus = bb.ReadByte();
        playerNum = bb.ReadByte();
        mPlayerID = bb.ReadInt();
        IsByVenus = bb.ReadBool();
    }
    public override void ProcessLogic()
    {
        if (bornStatus == WAIT_OT_BORN)
        {
            // In the waiting status, an ID of -1 means there is no player to mark, so the HUD is
            // left untouched.
            if (mPlayerID != -1)
            {
                HUDManager.GetInstance().SetFlagPlayer(mPlayerID, IsByVenus);
            }
        }
        else
        {
            // Any status other than the waiting value takes this path, not only BORN_HUGE_PLAYER.
            MakePlayerHuge(mPlayerID);
        }
    }
    void MakePlayerHuge(int playerID)
	{
		Lobby.GetInstance().FlagPlayerID = playerID;
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		// The count is raised to at least 2 before it goes to SetCatchFlag; for example, a
		// received 1 becomes 2.
		if (playerNum < 2)
		{
			playerNum = 2;
		}
		List<RemotePlayer> remoteTeam = world.GetRemotePlayers();

		// The local player is matched against the lobby channel ID, while remote players are
		// matched by their user ID.
		if( playerID == Lobby.GetInstance().GetChannelID() )
		{
            world.GetLocalPlayer().SetCatchFlag(true, playerNum);
			foreach( RemotePlayer player in remoteTeam )
			{
                player.SetCatchFlag(false, playerNum);
			}
		}
		else
		{
            world.GetLocalPlayer().SetCatchFlag(false, playerNum);

			foreach( RemotePlayer player in remoteTeam )
			{
				if( playerID == player.GetUserID() )
				{
					player.SetCatchFlag(true, playerNum);
				}
				else
				{
					player.SetCatchFlag(false, playerNum);
				}
			}
		}

		Player localPlayer = world.GetLocalPlayer();
		localPlayer.CleanCheckHitTimer();
		foreach( RemotePlayer player in remoteTeam )
		{
			player.CleanCheckHitTimer();
		}

		//变身状态
		GameUnit[] frontLocalUnits = localPlayer.GetAllUnits();
		// When the local player is huge, each remote player's units are set against the local
		// player alone. Otherwise, the huge remote player is set against every other remote player
		// and against the local player's units.
		if( playerID == Lobby.GetInstance().GetChannelID() )//本地玩家变身
		{
			foreach( RemotePlayer player in remoteTeam )
			{
                world.BecomeEnemy(player.GetAllUnits(), new GameUnit[] { localPlayer });
			}
		}
		else //远程玩家变身
		{
            RemotePlayer remotePlayerHuge = world.GetRemotePlayerByUserID(playerID);
			// If the huge remote player cannot be found, no enemy relations are set.
			if( remotePlayerHuge != null )
			{
				GameUnit[] frontRemoteUnits = new GameUnit[] { remotePlayerHuge };

				foreach( RemotePlayer player in remoteTeam )
				{
					if( player != remotePlayerHuge )
					{
                        world.BecomeEnemy(frontRemoteUnits, player.GetAllUnits());
					}
				}

                world.BecomeEnemy(frontRemoteUnits, frontLocalUnits);
			}
		}
	}
}
