/*
 * Drives one popup that switches between three messages: an unlocked achievement with its money
 * reward, a first-wave reward, or a buff-ended tip. Each method fills its labels, activates the
 * popup and toggles the achievement and wave-reward children so that only the matching one shows.
 */
using UnityEngine;

public class UIAchievementPopup : MonoBehaviour {

	public GameObject achievement;
	public UILabel AchievementLabel;
	public UISprite AchievementMoney;

	public GameObject firstWaveReward;
	public UILabel waveNum;
			
	void  Start (){
	}
	
	void  Update (){
	}
	
	public void DisplayAchievement( EAchievermentType achievementType)
	{		
        // 显示成就信息
        string idTitle = "ACH_" + achievementType.ToString() + "_TITLE";
        // Joins the unlock prefix, the title looked up under the key ACH_<type>_TITLE, then " +"
        // and the reward amount taken from Achievement.AchievermentMoney.
        string localResult = LocalizationManager.GetInstance().GetString("MESSAGE_UNLOCK") + " " + LocalizationManager.GetInstance().GetString(idTitle) + " +" + Achievement.AchievermentMoney[achievementType];
		AchievementLabel.text = localResult;
		
		// 设置Reward的位置
		Vector3 localPos = AchievementLabel.transform.localPosition;
		localPos.z = 0.0f;
		// The label's printed width, scaled by its x scale, moves the money sprite to just past
		// the end of the text, with z at 0.
		Vector2 printedSize = AchievementLabel.font.CalculatePrintedSize(AchievementLabel.text,false,UIFont.SymbolStyle.None) * AchievementLabel.transform.localScale.x;
		localPos.x += printedSize.x;
		AchievementMoney.transform.localPosition = localPos;
		
		gameObject.SetActive(true);
		achievement.SetActive(true);
		AchievementMoney.gameObject.SetActive(true);
		firstWaveReward.SetActive(false);
	}
	public void DisplayWaveReward( int waveNumber)
	{
		waveNum.text = LocalizationManager.GetInstance().GetString("ARENA_SPWAVE", waveNumber);
		gameObject.SetActive(true);
		achievement.SetActive(false);
		firstWaveReward.SetActive(true);
	}

    public void DisplayBuffFinishTip(EBuffDrugType type)
    {
        string result = LocalizationManager.GetInstance().GetString("BUFF_END");
        string idTitle = "BUFF_" + type.ToString() + "_TITLE";
        string localResult = LocalizationManager.GetInstance().GetString(idTitle);
        // Puts the buff title into the {0} placeholder by plain string replace instead of
        // string.Format.
        result = result.Replace("{0}", localResult);
        AchievementLabel.text = result;

        gameObject.SetActive(true);
        achievement.SetActive(true);
        firstWaveReward.SetActive(false);
        // The money sprite is hidden because the achievement line is reused for a tip with no
        // reward; DisplayWaveReward leaves the sprite's state as it was.
        AchievementMoney.gameObject.SetActive(false);
    }
}
