/*
 * Applies per-player counts at the end of a round. ReadData reads a count-prefixed array of
 * (player ID, match count, round count) triples. ProcessLogic copies each entry onto the local
 * player or the matching remote player and notifies that player of the change. It then refreshes
 * the remote-name display and cleans up the loot manager.
 */
using UnityEngine;


public class PlayerVenus
{
    public int mPlayerId;
    public int mMatchVenusNum;
    public int mRoundVenusNum;
    public PlayerVenus()
    {
        
    }
}
public class EndRoundResponse : Response
{
    protected int mNum;
    protected PlayerVenus [] mPlayerVenus;
    public EndRoundResponse() { }

    public override void ReadData( byte[] data )
    {
        BytesBuffer bb = new BytesBuffer(data);
        mNum = bb.ReadInt();
        // When the count is zero or negative the array stays null; ProcessLogic checks the same
        // count before iterating, so the array is never touched in that case.
        if (mNum > 0)
        {
            mPlayerVenus = new PlayerVenus[mNum];
            for (int i = 0; i<mNum; ++i )
            {
                PlayerVenus pv = new PlayerVenus();
                pv.mPlayerId = bb.ReadInt();
                pv.mMatchVenusNum = bb.ReadInt();
                pv.mRoundVenusNum = bb.ReadInt();
                mPlayerVenus[i] = pv;
            }
        }
    }
    public override void ProcessLogic()
    {
        if (mNum > 0)
        {
            LocalPlayer localPlayer = LocalPlayer.GetInstance();
            int localId = localPlayer.GetUserID();

            foreach (PlayerVenus pv in mPlayerVenus)
            {
                if (localId == pv.mPlayerId)
                {
                    localPlayer.MatchVenusNum = pv.mMatchVenusNum;
                    localPlayer.RoundVenusNum = pv.mRoundVenusNum;
                    localPlayer.OnVenusNumChanged();
                }
                else
                {
                    // Entries whose ID matches neither the local player nor any remote player are
                    // ignored.
                    RemotePlayer remotePlayer = GameWorld.GetInstance().GetRemotePlayerByUserID(pv.mPlayerId);
                    if (remotePlayer != null)
                    {
                        remotePlayer.MatchVenusNum = pv.mMatchVenusNum;
                        remotePlayer.RoundVenusNum = pv.mRoundVenusNum;
                        remotePlayer.OnVenusNumChanged();
                    }
                }
            }

            //  强制的控件刷新
            if (UIMultiplayerPanel.sInstance != null)
            {
                UIMultiplayerPanel.sInstance.remotePlayerName.ForceUpdate();
            }
        }

		// Loot cleanup runs even when no counts were received.
		LootManager.GetInstance().Clean();
    }
}
