/*
 * Runs the assistant summon screen. The normal and super options store the cost, rates and kind of
 * a pending summon. It is ignored while the effect plays and refused when slots are full. If the
 * player can't afford it, a purchase flow gets DoSummonAssistant as its callback. A successful
 * charge creates a random assistant whose star count comes from the rates. It is then added to the
 * repository, the achievements are updated, and the role, sound and one-second effect are shown.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 
 * 召唤逻辑 UI交互
 */
 
public class SummonAssistantManage : RoleBase {
	public GameObject VFX_LevelUp;
	public UILabel NormalLabel;
	public UILabel SuperLabel;
	public UISprite NormalSprite;
	
	/// <summary>
	/// These hold the pending summon, so DoSummonAssistant can run with no arguments, including
	/// when it is called back from the purchase flow.
	/// </summary>
	private int summonMithirl;
	private float[] summonRate;
	private bool summonIsSuper;
	
	/// <summary>
	/// Six types, picked uniformly by the static summon helpers below.
	/// </summary>
	private static ECreatureType[] AssistantTypeArray = new ECreatureType[]
	{ECreatureType.SOLDIER_ZOMBIE, 
	ECreatureType.SLAYER_ZOMBIE, 
	ECreatureType.ARCHER_ZOMBIE, 
	ECreatureType.RIFLEMAN_ZOMBIE,
	ECreatureType.FIREMAGE_ZOMBIE,
	ECreatureType.PRIEST_ZOMBIE};
	
	// Use this for initialization
	void Start () {
		refresh();
		// The two labels show the configured mithril costs.
		SuperLabel.text =  CreatureParameter.GetInstance().SummonParameter.SuperMithril.ToString();
		NormalLabel.text = CreatureParameter.GetInstance().SummonParameter.NormalMithril.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}
		
	private void SummonAssistantNormal(){
		SummonAssistant( 
		CreatureParameter.GetInstance().SummonParameter.NormalMithril,
		CreatureParameter.GetInstance().SummonParameter.Normal,false);
		
	}
	private void SummonAssistantSuper(){

		SummonAssistant( 
		CreatureParameter.GetInstance().SummonParameter.SuperMithril,
		CreatureParameter.GetInstance().SummonParameter.Super,true);
		
	}
	
	private void DoSummonAssistantWithoutMithirl()
	{
		// The index chosen from summonRate is used as the star count; any index above 0 counts
		// toward ELITE_SQUAD.
		int index = GameWorld.GetRandomIndex(summonRate );
		SerializedAssistant assistant = SummonAssistant( index );
		if( index > 0 )
			Achievement.GetInstance().AddAchievementScore( EAchievermentType.ELITE_SQUAD, true );
		
		mRole = assistant;
		
		GameWorld.GetInstance().AddAssistantRepo( mRole );
		List<SerializedAssistant> assistantAllList = GameWorld.GetInstance().GetAssistantRepo();
		List<SerializedAssistant> assistantFightingList = GameWorld.GetInstance().GetAssistantFightingList();
		// The score is set to the total of stored and fighting assistants.
		Achievement.GetInstance().SetMaxAchievementScore( EAchievermentType.LARGE_CORPORATION, assistantAllList.Count + assistantFightingList.Count );
	
		MyUpdate();
		AudioManager.GetInstance().PlaySound( ESoundName.sound_summon_finish );
		
		PlayVFX();
	}
	
	private void DoSummonAssistant()
	{
		//召唤策划配置的随机协助者
		if(GameWorld.GetInstance().WorldEconomic.Decrease(0 ,summonMithirl ,0, false))
		{
			DoSummonAssistantWithoutMithirl();
			// Reported only after Decrease succeeds, with category 4 as for other mithril spends.
			UMeng.Consume( 4, (summonIsSuper? "SuperSummonAssistant" : "SummonAssistant"), summonMithirl );
		}
	}
	
	private void SummonAssistant(int mithril , float[] rate, bool isSuper)
	{
		// While the effect is visible, which lasts one second, summon clicks are ignored.
		if( VFX_LevelUp.activeSelf )
		{
			return;
		}
		// Only the repository count is checked against the slot limit, not the fighting list.
		if( GameWorld.GetInstance().GetAssistantRepoCount() < GameWorld.GetInstance().WorldEconomic.SlotsLimitNum)
		{
			//扣除眯套
			summonMithirl = mithril;
			summonRate = rate;
			summonIsSuper = isSuper;
			if ( GameWorld.GetInstance().WorldEconomic.IsCanBuy(0 ,mithril ,0) )
			{
				DoSummonAssistant();
			}
			else
			{
				// DoSummonAssistant still checks Decrease, so no assistant is created unless the
				// mithril is there.
				OnlineDataMessageHandler.GetInstance().BuyMithirlWithAction( isSuper, new Callback(DoSummonAssistant) );
			}		
		}
		else
		{
			UIMessageBox.GetInstance().PopWarningManage.ShowTip("SlotsFull");
		}
		
	}
	
   /// <summary>
   /// Init runs before the base update, so the new mRole is loaded before it is displayed.
   /// </summary>
   public override void MyUpdate( )
	{
		Init();
		base.MyUpdate ();
	}

	public void OnEnable()
	{
		refresh();
		GameWorld.GetInstance().CleanAlreadyUsedNames();
	}
	
	private void PlayVFX()
	{
		VFX_LevelUp.SetActive(true);
		// The effect is switched off by name after 1 second.
		Invoke("VFXClear",1f);
	}
		
	public void VFXClear()
	{
		// Particles are cleared so they don't reappear mid-play when the effect is next enabled.
		ParticleSystem[] particleSystems = VFX_LevelUp.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < particleSystems.Length; i++)
		{
			if (particleSystems[i] != null)
			{
				particleSystems[i].Clear();
			}
		}
		VFX_LevelUp.SetActive( false );
		// Cancelling here means a direct call doesn't leave the scheduled call pending.
		CancelInvoke("VFXClear");
	}
	
	public static SerializedAssistant SummonAssistant(int stars)
	{
		// The integer Random.Range excludes the maximum, so the index is 0 to 5.
		int id = Random.Range(0, AssistantTypeArray.Length);
		SerializedAssistant assistant = GameWorld.GetInstance().CreateSerializedAssistant(AssistantTypeArray[id]);
		assistant.mLevel = 1;
		// The team skill comes from the type. A color skill and a star level are set only when
		// stars is above 0, with stars cast to byte.
		assistant.mTeamSkill = (byte)(int)(TeamSkill.sCreateTeamSkill((ECreatureType)(int)(assistant.mType)));
		if( stars > 0 )
		{
			assistant.mColorTeamSkill = (byte)(int)(TeamSkill.sCreateColorSkill());
			assistant.mStarsLevel = (byte)stars;
		}
		return assistant;
	}
	
	/// <summary>
	/// Same as the one-argument version, but with the given level instead of 1.
	/// </summary>
	public static SerializedAssistant SummonAssistant(int stars , int level)
	{
		int id = Random.Range(0, AssistantTypeArray.Length);
		SerializedAssistant assistant = GameWorld.GetInstance().CreateSerializedAssistant(AssistantTypeArray[id]);
		assistant.mLevel = level;
		assistant.mTeamSkill = (byte)(int)(TeamSkill.sCreateTeamSkill((ECreatureType)(int)(assistant.mType)));
		if( stars > 0 )
		{
			assistant.mColorTeamSkill = (byte)(int)(TeamSkill.sCreateColorSkill());
			assistant.mStarsLevel = (byte)stars;
		}
		return assistant;
	}
	/// <summary>
	/// Creates a SOLDIER_ZOMBIE whatever the random index is, with the given level and stars.
	/// </summary>
	public static SerializedAssistant SummonWarriorAssistant(int stars , int level)
	{
		int id = Random.Range(0, AssistantTypeArray.Length);
		SerializedAssistant assistant = GameWorld.GetInstance().CreateSerializedAssistant( ECreatureType.SOLDIER_ZOMBIE);
		assistant.mLevel = level;
		assistant.mTeamSkill = (byte)(int)(TeamSkill.sCreateTeamSkill((ECreatureType)(int)(assistant.mType)));
		if( stars > 0 )
		{
			assistant.mColorTeamSkill = (byte)(int)(TeamSkill.sCreateColorSkill());
			assistant.mStarsLevel = (byte)stars;
		}
		return assistant;
	}
}
