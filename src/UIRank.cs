/*
 * Renders one leaderboard row from a RankInfo and its displayed position, shortening long names
 * and deriving the total game count from wins, losses and offline games.
 */
using UnityEngine;

public class UIRank : MonoBehaviour {

	public UILabel randId;
	public UILabel name;
	public UILabel win;
	public UILabel totalLabel;
	public UILabel offline;
	public UILabel score;
	public UILabel winPercent;
	
	// Use this for initialization
	void Start () {
		name.transform.localScale = new Vector3(20f, 20f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Set(RankInfo rankInfo, int id)
	{
		randId.text = string.Empty + id;

		// Names over 12 characters become their first 12 plus "..", e.g. a 15-character name is
		// shown as 14 characters.
		if (rankInfo.name.Length>12) {
			string newName = rankInfo.name.Substring(0, 12) + "..";
			name.text = newName;
		} else {
			name.text = rankInfo.name;
		}
		win.text = string.Empty + rankInfo.win;
		// Total is the sum of the three counts, e.g. 5 wins, 3 losses and 2 offline give 10.
		int total = rankInfo.win + rankInfo.lose + rankInfo.offline;
		totalLabel.text = string.Empty + total;
		offline.text = string.Empty + rankInfo.offline;
		score.text = string.Empty + rankInfo.score;
		winPercent.text = rankInfo.GetWinPercent();
	}
}
