/*
 * Handles the end of a match. ReadData decodes a force flag and a list of per-channel counts.
 * ProcessLogic sorts that list from highest to lowest combined count with VenusComparer and passes
 * it to the multiplayer panel for display. It then resets the local player's struggle time and
 * stops fighting in the game world. ReadData must run first, since the flag and list are filled
 * only there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VenusResultItem
{
    public int channelId;
    public int matchVenusCount;
    public int roundVenusCount;
    public VenusResultItem()
    {
        channelId = -1;
        matchVenusCount = 0;
        roundVenusCount = 0;
    }

    /// <summary>
    /// Sum of the match and round counts, which is the key VenusComparer sorts on.
    /// </summary>
    public int GetTatalCount()
    {
        return matchVenusCount + roundVenusCount;
    }
}

public class VenusComparer : IComparer<VenusResultItem>
{
    /// <summary>
    /// Orders by descending total and puts nulls after non-null items; for example, totals 5 and 3
    /// return -1, so the item with 5 comes first.
    /// </summary>
    public int Compare(VenusResultItem x, VenusResultItem y)
    {
        if (x == null && y == null)
        {
            return 0;
        }
        if (x != null && y == null)
        {
            return -1;
        }
        if (x == null && y != null)
        {
            return 1;
        }

        int xValue = x.GetTatalCount();
        int yValue = y.GetTatalCount();

        if (xValue == yValue)
        {
            return 0;
        }

        if (xValue > yValue)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
public class EndMatchResponse : Response 
{
	protected bool isForce;
    protected List<VenusResultItem> mVenusResult = new List<VenusResultItem>();
	public EndMatchResponse () { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
		// Only a byte equal to 1 counts as forced; any other value gives false.
		isForce = bb.ReadByte()==1 ;
        // The list is count-prefixed, and each item is three ints in the order channel, match
        // count, round count.
        int itemNum = bb.ReadInt();
        for (int i = 0; i < itemNum; ++i )
        {
            VenusResultItem item = new VenusResultItem();
            item.channelId = bb.ReadInt();
            item.matchVenusCount = bb.ReadInt();
            item.roundVenusCount = bb.ReadInt();
            mVenusResult.Add(item);
        }

	}
	public override void ProcessLogic()
	{
        Debug.Log("End match response " + isForce);
        // Sorting is skipped for zero or one item, where the order cannot change.
        if (mVenusResult.Count > 1)
        {
            VenusComparer comparer = new VenusComparer();
            mVenusResult.Sort(comparer);
        }

        // The panel updates are skipped when no panel instance exists, but the player and world
        // resets below still run.
        if (UIMultiplayerPanel.sInstance != null)
        {
            UIMultiplayerPanel.sInstance.ShowMatchResult(mVenusResult, isForce);
            UIMultiplayerPanel.sInstance.matchTimer.Hide();
            UIMultiplayerPanel.sInstance.ZombieFlagHint.SetActive(false);
        }

		LocalPlayer.GetInstance().ResetStruggleTime();
		GameWorld.GetInstance().StopFighting();
	}
}
