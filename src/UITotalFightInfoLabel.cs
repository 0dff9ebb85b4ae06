/*
 * Displays the team's total HP, attack and defense bonuses from GameWorld in three child labels.
 * Awake finds the labels by name and registers this component with the team setup page, which can
 * then call CalculateTotalEffect to update them.
 */
using UnityEngine;

public class UITotalFightInfoLabel : MonoBehaviour {
	UILabel mTotalHp = null;
	UILabel mTotalAttack = null;
	UILabel mTotalDefense = null;
	
	void Awake()
	{
		UIInit();
		UITeamSetupPage.sGetInstance().TotalFightInfoLabel = this;
	}
	
	#region All methods
	void UIInit()
	{
		mTotalHp = UIUtil.FindInChild<UILabel>(gameObject, "TotalHpLabel");
		mTotalAttack = UIUtil.FindInChild<UILabel>(gameObject, "TotalAtkLabel");
		mTotalDefense = UIUtil.FindInChild<UILabel>(gameObject, "TotalDefenseLabel");
	}
	
	#endregion
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CalculateTotalEffect()
	{
		GameWorld gameWorld = GameWorld.GetInstance();
		
		if(gameWorld != null)
		{
			// A bonus of 120 shows as "Hp+120". Nothing changes while GameWorld has no instance.
			mTotalHp.text = "Hp+" + gameWorld.GetTotalHpImproved();
			mTotalAttack.text = "ATK+" + gameWorld.GetTotalAttackImproved();
			mTotalDefense.text = "DEF+" + gameWorld.GetTotalDefenseImproved();
		}
	}
}
