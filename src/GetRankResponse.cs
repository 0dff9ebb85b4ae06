using System.Collections.Generic;

/// <summary>
/// The leaderboard: int this player's rank, bool whether it is ranked, [its RankInfo], short
/// count, then each RankInfo in rank order.
/// </summary>
public class GetRankResponse : Response
{
	protected int mMyRank;
	protected RankInfo mMine;
	protected List<RankInfo> mRanks = new List<RankInfo>();

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mMyRank = bb.ReadInt();
		if (bb.ReadBool())
		{
			mMine = RankInfo.CreateFrom(bb);
		}
		int count = bb.ReadShort();
		for (int i = 0; i < count; i++)
		{
			mRanks.Add(RankInfo.CreateFrom(bb));
		}
	}

	public override void ProcessLogic()
	{
		UILoadingNet.m_instance.Hide();
		UILeaderbard[] boards = UITeam.m_instance.GetComponentsInChildren<UILeaderbard>(true);
		if (boards.Length > 0)
		{
			UITeam.m_instance.m_roomList.gameObject.SetActive(false);
			boards[0].gameObject.SetActive(true);
			boards[0].Display(mMyRank, mMine, mRanks);
		}
	}
}
