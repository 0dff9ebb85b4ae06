/*
 * Applies a frozen or stun state from the server. ReadData reads a network ID, a float duration
 * and a state byte. ProcessLogic finds the player by the ID's channel and, only if that player is
 * in the playing state, replays the chosen state and sets its timer.
 */
using UnityEngine;

public class HitToFrozenResponse : Response
{
    private NetworkID networkId;
    private float mDuration;
    private byte mStateId;

    public HitToFrozenResponse()
    { }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);
        networkId = new NetworkID();
        networkId.Read(bb);

        mDuration = bb.ReadFloat();
        mStateId = bb.ReadByte();
    }
    public override void ProcessLogic()
    {
        Player player = GameWorld.GetInstance().GetPlayerByUserID(networkId.channelId);
        if (null != player && player.InPlayingState())
        {
			// 0 selects frozen and 1 selects stun; any other value is only logged as an error.
			if (mStateId == 0)
			{
				player.ReplayState(Player.PLAYER_FROZEN_STATE);
				player.FrozenTime = mDuration;
			}
			else if (mStateId == 1)
			{
				player.ReplayState(Player.STUN_STATE);
                player.mStunTime = mDuration;
			}
			else
			{
				Debug.LogError("state id is wrong.");
			}
        }
    }

   
}
