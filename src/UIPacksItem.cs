using UnityEngine;

public class UIPacksItem : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public UILabel m_HpBottle;
	public UILabel m_Gold;
	public UILabel m_Ore;
	public UISprite m_Background;
	
	public void Set(int hpBottle, int gold, int ore, int index)
	{
		// Counts display with an "x" prefix, e.g. 3 shows as "x3".
		m_HpBottle.text = "x" + hpBottle;
		m_Gold.text = "x" + gold;
		m_Ore.text = "x" + ore;
		
		string[] bkName={"gift_bk1","gift_bk2","gift_bk3"};
		// index must be 0, 1 or 2; any other value throws IndexOutOfRangeException.
		m_Background.spriteName = bkName[index];
	}
}
