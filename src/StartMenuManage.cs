/*
 * Runs the start menu's achievement list and its option messages. On each enable it builds one
 * item per achievement entry, only the first time, then refreshes each item's completion state,
 * text and total. Start registers the singleton and replays the stored sound setting through
 * HandleMessage. HandleMessage applies the sound and aim-assist choices to the option buttons, the
 * global state and the audio manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartMenuManage : MonoBehaviour {
	
	/// <summary>
	/// Set in Start, so GetInstance returns null before that.
	/// </summary>
	private static StartMenuManage ME;
	
	public GameObject ItemPrefab;
	public GameObject AchievermentGrid;
	
	private List<GameObject> AchievermentItemList = new List<GameObject>();
	
	public UILabel TotalCompletionRate;
	
	private Dictionary<EAchievermentType,GameObject> mItems = new Dictionary<EAchievermentType,GameObject>();
	
	public static StartMenuManage GetInstance()
	{
		return ME;
	}
	
	private void RefreshContent()
	{
		// Items are created only while the map is empty; later refreshes reuse them by key.
		if (mItems.Count == 0)
		{
		foreach(KeyValuePair<EAchievermentType,int> i in Achievement.AchievermentScoreDic)
		{
				
			GameObject temp = NGUITools.AddChild(AchievermentGrid,ItemPrefab);
				
				// Examples: key 5 becomes "item05", 42 becomes "item42", 150 becomes "itemA150"
				// and 250 becomes "itemB250".
				if((int)i.Key<=9){
					temp.name = "item0" + (int)i.Key;
				}
				else if((int)i.Key<=100){
					temp.name = "item" + (int)i.Key;
				}
				else if((int)i.Key<=200){
					temp.name = "itemA" + (int)i.Key;
				}
				else{
					temp.name = "itemB" + (int)i.Key;
				}
			temp.SetActive(true);
			
			mItems.Add(i.Key,temp);
		}
		}
		
		int Complete = 0;
		
		foreach(KeyValuePair<EAchievermentType,int> Achiever in Achievement.AchievermentScoreDic)
		{
			GameObject go = mItems[Achiever.Key];
			// Entries with no full mark are skipped entirely: no state, text or list entry. A
			// value at or above the full mark counts as complete. Otherwise 3 of 5 shows "3/5"
			// with the slider at 0.6.
			if(Achievement.AchievermentFullMarkDic.ContainsKey(Achiever.Key)){
			if(Achiever.Value>=Achievement.AchievermentFullMarkDic[Achiever.Key])
			{
				go.GetComponent<AchievermentItemManage>().Complete.SetActive(true);
				go.GetComponent<AchievermentItemManage>().Unfinished.SetActive(false);
				Complete++;
			}
			else
			{
				go.GetComponent<AchievermentItemManage>().Unfinished.SetActive(true);
				go.GetComponent<AchievermentItemManage>().Describe.color = Color.white;
				go.GetComponent<AchievermentItemManage>().CompletionRate.text = Achiever.Value + "/" + Achievement.AchievermentFullMarkDic[Achiever.Key];
				go.GetComponent<AchievermentItemManage>().Slider.sliderValue = (float)Achiever.Value/(float)Achievement.AchievermentFullMarkDic[Achiever.Key];
			}
			}else{continue;}
			
			// Localization keys are built from the enum name, as "ACH_" + key + "_TITLE" and
			// "_DETAIL".
			string title = "ACH_" + Achiever.Key + "_TITLE";
			string detail = "ACH_" + Achiever.Key + "_DETAIL";
			go.GetComponent<AchievermentItemManage>().Title.text = LocalizationManager.GetInstance().GetString(title);
			go.GetComponent<AchievermentItemManage>().Detail.text = LocalizationManager.GetInstance().GetString(detail);
			AchievermentItemList.Add(go);
		}
		
		// Completed entries over the number of achievements that have a full mark.
		TotalCompletionRate.text = Complete + "/" + Achievement.AchievermentFullMarkDic.Count;
		// Asks the UIGrid to lay out its children again.
		AchievermentGrid.GetComponent<UIGrid>().repositionNow =  true;
	}
	
	void OnEnable()
	{
		RefreshContent();
	}
	
	void Start () {
		ME = this;
		
		// The message names are the reverse of their effect: SoundOff turns sound on and SoundOn
		// mutes. Replaying the stored flag this way re-applies it.
		if( GameApp.GetInstance().GetGlobalState().GetPlaySound() )
		{
			GetInstance().HandleMessage( StartButtonType.SoundOff );
		}
		else
		{
			GetInstance().HandleMessage( StartButtonType.SoundOn  );	
		}
	}
	
	void Update () {
	
	}
	
	public List<GameObject> GetAchievermentItemList()
	{
		return AchievermentItemList;	
	}
	
	public OptionManage OptionManage;
	
	public void HandleMessage( StartButtonType message, GameObject sender = null )
	{
		switch( message )
		{
			case StartButtonType.SoundOn:
				OptionManage.TurnSoundOn( false );
	
				GameApp.GetInstance().GetGlobalState().bPlaySound = false;
				AudioManager.GetInstance().SetSoundMute( true );
				AudioManager.GetInstance().SetMusicMute( true );
				break;
				
			case StartButtonType.SoundOff:
				OptionManage.TurnSoundOn( true );
				
				GameApp.GetInstance().GetGlobalState().bPlaySound = true;
				
				AudioManager.GetInstance().SetSoundMute( false );
				AudioManager.GetInstance().SetMusicMute( false );
				break;
			
			// The Combom buttons set only the highlight children directly, and store the choice in
			// bAimAssist.
			case StartButtonType.CombomOn:
				OptionManage.CombomOn.HighLight.SetActive( true );
				OptionManage.CombomOff.HighLight.SetActive( false );
				
				GameApp.GetInstance().GetGlobalState().bAimAssist = true;
				break;
			case StartButtonType.CombomOff:
				OptionManage.CombomOn.HighLight.SetActive( false );
				OptionManage.CombomOff.HighLight.SetActive( true );
				
				GameApp.GetInstance().GetGlobalState().bAimAssist = false;
			break;
		}
	}
}
