/*
 * Shows the assistant held in one of two fighting slots and rebuilds on start and on every enable.
 * When the slot holds a role whose mType isn't 255, Init loads the base role data, shows the HP,
 * attack and defense bonuses and hides the prompt. Otherwise refresh shows the plain background
 * and the empty-slot prompt.
 */
using UnityEngine;
	
public class AssistantRoleManage : RoleBase {
	
	public GameObject BackGroundNomarl;
	
	public GameObject Prompt;
	
	public AssistantImproveForPlayer AssistantImproveForPlayer;
		
	public enum EFightSlot
	{
		EFightSlot_1 = 0,
		EFightSlot_2 = 1
	}
	
	/// <summary>
	/// The enum value, 0 or 1, is the index passed to GetAssistantFighting.
	/// </summary>
	public EFightSlot mSlot;
	
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    void OnEnable(){
	
		Init();
    }
	
	void OnDisable(){
		DeleTitleRole();
	}
	
	public override void Init()
	{
		mRole = GameWorld.GetInstance().GetAssistantFighting((int)mSlot);
	
		if( mRole != null &&  mRole.mType!=255)
		{	
			base.Init();
			
			MyUpdate();
			
			// The plain background is hidden for elite roles and shown for the rest.
			BackGroundNomarl.SetActive(!isElite);
			Prompt.SetActive( false );
			
			//修改数值
			AssistantImproveForPlayer.Hp.text = "(+" + GameWorld.GetInstance().CreatureParam.GetHpImproved( mRole ) + ")";
			AssistantImproveForPlayer.Atk.text = "(+" + GameWorld.GetInstance().CreatureParam.GetAttackImproved( mRole ) + ")";
			AssistantImproveForPlayer.Def.text = "(+" + GameWorld.GetInstance().CreatureParam.GetDefenseImproved( mRole ) + ")";
		
		}
		else
		{
			refresh();
		}
	}
	
	public override void refresh()
	{
		base.refresh();
		BackGroundNomarl.SetActive(true);
		Prompt.SetActive(true);
	}
}
