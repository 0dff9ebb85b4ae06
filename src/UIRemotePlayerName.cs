/*
 * Keeps a list of names with summed venus counts. Slot 0 is the local player, the next slots take
 * the non-null remote players in list order, and any leftover slots are hidden. Update redraws
 * only when the remote player count changes, and ForceUpdate sets the stored count to -1 to force
 * a redraw. Outside multiplayer nothing is drawn.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIRemotePlayerName : MonoBehaviour
{
	public UIRoundVenus[] roundVenus;
	private int mRemotePlayerCount;
	
	// Use this for initialization
	void Awake()
	{
		mRemotePlayerCount = -1;
	}

	// Use this for initialization
	void Start()
	{

	}

	void Update()
	{
		int count = GameWorld.GetInstance().GetRemotePlayerCount();
		if (count != mRemotePlayerCount)
		{
			DisplayRemoteName();
			mRemotePlayerCount = count;
		}
	}

	public void DisplayRemoteName()
	{
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			Player localPlayer = LocalPlayer.GetInstance();
			roundVenus[0].Set(localPlayer.GetDisplayName(),
			                  localPlayer.MatchVenusNum + localPlayer.RoundVenusCount);
			roundVenus[0].Show();
			
			List<RemotePlayer> remotePlayers = GameWorld.GetInstance().GetRemotePlayers();
			
			int i = 1;
			// roundVenus needs one more slot than there are non-null remote players, or indexing
			// runs past its end.
			foreach(RemotePlayer player in remotePlayers)
			{
				if (player != null)
				{
					roundVenus[i].Set(player.GetDisplayName(), player.MatchVenusNum + player.RoundVenusCount);
					roundVenus[i].Show();
					i++;
				}
			}
			
			while(i < roundVenus.Length)
			{
				roundVenus[i].Hide();
				i ++;
			}
		}
	}
	
	public void ForceUpdate()
	{
		mRemotePlayerCount = -1;
	}
}
