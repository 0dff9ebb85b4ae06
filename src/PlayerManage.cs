/*
 * Shows the player's stats, team bonuses, experience progress and assistant slot usage, reading
 * everything from the GameWorld singleton. OnEnable calls Init to fill the whole panel, while
 * refreshPlayer and RefresShotOccupancy update only parts of it. The static instance is set in
 * Start, so GetInstance returns null until Start has run on some instance.
 */
using UnityEngine;
public class PlayerManage : RoleBase {
	
	//玩家的属性值.
	public UILabel hpTeam;
	public UILabel AtkTeam;
	public UILabel DefTeam;
	public UILabel ExpRate;
	public UILabel Hp;
	public UILabel Atk;
	public UILabel Def;
	public UILabel ShotOccupancy;
	public UISprite ExpFill;
	
	private string mPlayerName;
	/// <summary>
	/// Points to the latest instance whose Start ran; a later instance overwrites it.
	/// </summary>
	private static PlayerManage ME;
	public static PlayerManage GetInstance()
	{
		return ME;
	}
	
	// Use this for initialization
	void Start () {
		
		ME = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
		Init();
	}

    /// <summary>
    /// 刷新玩家数据显示.
    /// </summary>
    public void refreshPlayer()
    {       
        hpTeam.text = "(+" + GameWorld.GetInstance().GetTotalHpImproved() + ")";
        AtkTeam.text = "(+" + GameWorld.GetInstance().GetTotalAttackImproved() + ")";
        DefTeam.text = "(+" + GameWorld.GetInstance().GetTotalDefenseImproved() + ")";
		SerializedPlayer sPlayer = GameWorld.GetInstance().GetSerializedPlayer();
		Hp.text = sPlayer.GetParam(EParamName.HP , 0).ToString();
        Atk.text = sPlayer.GetParam(EParamName.ATTACK, 0).ToString();
        Def.text = sPlayer.GetParam(EParamName.DEFENSE, 0).ToString();
    }
	
    /// <summary>
    /// 刷新助手占格数显示
    /// </summary>
    public void RefresShotOccupancy()
    {    
		// Assistant count over slot limit, for example 12 assistants and a limit of 30 gives
		// "12/30".
		ShotOccupancy.text = GameWorld.GetInstance().GetAssistantRepo().Count + "/" + GameWorld.GetInstance().WorldEconomic.SlotsLimitNum;
    }		
	
	/// <summary>
    /// 初始化玩家信息.
    /// </summary>
	void Init()			//初始化.
	{
		SerializedPlayer sPlayer = GameWorld.GetInstance().GetSerializedPlayer();
		FightConfig fConfig = GameWorld.GetInstance().PlayerFightConfig;
		
		// The denominator is the experience threshold of the next level, not the amount left to
		// gain.
		ExpRate.text = sPlayer.mExperience + "/" + (GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(sPlayer.mLevel + 1));
		int level = sPlayer.mLevel;
		// mLevel, mName and LoadPrefab are inherited from RoleBase.
		mLevel.text = "LV" + sPlayer.mLevel;
		mName.text = LocalizationManager.GetInstance().GetString(sPlayer.mName);
		
		Hp.text = sPlayer.GetParam(EParamName.HP , 0).ToString();
        Atk.text = sPlayer.GetParam(EParamName.ATTACK, 0).ToString();
        Def.text = sPlayer.GetParam(EParamName.DEFENSE, 0).ToString();
        hpTeam.text = "(+" + GameWorld.GetInstance().GetTotalHpImproved() + ")";
        AtkTeam.text = "(+" + GameWorld.GetInstance().GetTotalAttackImproved() + ")";
        DefTeam.text = "(+" + GameWorld.GetInstance().GetTotalDefenseImproved() + ")";
		//玩家经验条 & 等级
		ExpFill.fillAmount = ((float)(sPlayer.mExperience - GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(sPlayer.mLevel)) / (GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(sPlayer.mLevel+1) - GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(sPlayer.mLevel)));
		//角色模型
		LoadPrefab(sPlayer,0,true);
		mPlayerName = ResDatabase.GetInstance().Get(ECreatureType.PLAYER,-1,false);
		
		RefresShotOccupancy();
	}
		
}
