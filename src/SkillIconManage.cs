/*
 * Skill icon: SetSkill stores the skill and its sprite, and optionally writes a level label. A
 * click opens the shared PopupManage with that skill's localized title and detail and the current
 * sprite.
 */
using UnityEngine;

public class SkillIconManage : MonoBehaviour
{
    public UISprite Icon;
    public UILabel	LV;
    /// <summary>
    /// The skill most recently passed to SetSkill; OnClick reads it.
    /// </summary>
    private ESkillType skill;

	void Start () 
    {
	}
	
	void Update () 
    {
	}
    void OnClick()
    {
        LocalizationManager localization = LocalizationManager.GetInstance();
        UIMessageBox.GetInstance().PopupManage.Show(localization.GetSkillTitle(skill), localization.GetSkillDetail(skill), Icon.spriteName);
    }

    public void SetSkill(ESkillType skill, EqType type)
    {
        this.skill = skill;
        Icon.spriteName = Assistant.GetSkillIcon(skill);
		if(LV != null)
			LV.text = "LV"+((int)type%10+1);
    }

    public void SetSkill(ESkillType skill)
    {
        this.skill = skill;
        Icon.spriteName = Assistant.GetSkillIcon(skill);
    }

    public void SetSkillLv(int type)
    {
        // Uses the same derivation as SetSkill, so 17 gives "LV8", but LV must be assigned here.
        LV.text = "LV" + (type % 10 + 1);
    }

}
