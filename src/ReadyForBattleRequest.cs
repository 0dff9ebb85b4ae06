/*
 * Tells the server the player is ready. It sends 17 bytes: the lobby channel id, the player's max
 * hp, two assistant max hp values and the mid-way flag.
 */
using UnityEngine;

public class ReadyForBattleRequest : Request
{
	private int channelId = 0;
	private int playerHp = 0;
	private byte isMidWay = 0;
	private int[] assistantHps = new int[2];
	
	public ReadyForBattleRequest(byte isMidWay)
	{
		requestID	= (short)ENetworkCommand.GC_ReadyForBattle;
		
		channelId = Lobby.GetInstance().GetChannelID();

		LocalPlayer player = LocalPlayer.GetInstance();
		playerHp = player.MaxHp;
		for (int i = 0; i < 2; i++)
		{
			Assistant assistant = player.GetAssistant(i);
			// An empty assistant slot is sent as 0 hp, so the body always holds exactly two
			// assistant values.
			assistantHps[i] = (assistant != null ? assistant.MaxHp : 0);
		}
		this.isMidWay = isMidWay;
	}
	
	public override byte[] GetBody()
	{
		int len = 4 + 4 + 4 + 4 + 1;

		BytesBuffer buf = new BytesBuffer(len);
        buf.AddInt(channelId);
		buf.AddInt(playerHp);
		buf.AddInt(assistantHps[0]);
		buf.AddInt(assistantHps[1]);
		buf.AddByte(isMidWay);
		return buf.GetBytes();
	}
}
