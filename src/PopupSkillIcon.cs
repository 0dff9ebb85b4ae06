/*
 * Shows a skill's icon and, when clicked, opens a message box with that skill's localized title
 * and detail and the same icon.
 */
using UnityEngine;

public class PopupSkillIcon : MonoBehaviour {
    
    public UISprite Icon;
    public UILabel LV;
    
    ESkillType skill;
    
    void  Start (){
	}
	
	void  Update (){
	}
	public void SetSkill(ESkillType skill, EqType type){
        this.skill = skill;
		Icon.spriteName = Assistant.GetSkillIcon(skill);
		// When LV is set, the level is the type's value mod 10 plus one, so a value of 23 shows
		// LV4.
		if(LV != null)
			LV.text = "LV" + ((int)type%10 + 1);
	}
    public void SetSkill(ESkillType skill)
    {
        this.skill = skill;
        Icon.spriteName = Assistant.GetSkillIcon(skill);
    }
    void OnClick()
    {

        LocalizationManager localManager = LocalizationManager.GetInstance() as LocalizationManager;
        UIMessageBox.GetInstance().PopupManage.Show(localManager.GetSkillTitle(skill), localManager.GetSkillDetail(skill), Icon.spriteName);
    }
}
