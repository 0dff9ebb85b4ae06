/// <summary>
/// One leaderboard line, as GetRankResponse reads it.
/// </summary>
public class RankInfo
{
	public string name;
	public int win;
	public int lose;
	public int offline;
	public int score;

	public static RankInfo CreateFrom(BytesBuffer bb)
	{
		RankInfo info = new RankInfo();
		info.name = bb.ReadString();
		info.win = bb.ReadInt();
		info.lose = bb.ReadInt();
		info.offline = bb.ReadInt();
		info.score = bb.ReadInt();
		return info;
	}

	/// <summary>
	/// Wins over all games played, offline ones included, e.g. 5 of 10 gives "50%".
	/// </summary>
	public string GetWinPercent()
	{
		int total = win + lose + offline;
		return (total == 0 ? 0 : win * 100 / total) + "%";
	}
}
