/*
 * Shows a skill-detail popup: it localizes the title and detail keys, sets the skill sprite and
 * resizes, and Confirm hides the popup together with its Parent container.
 */
using UnityEngine;

public class PopupManage : UIPopupBehaviour {

	public UILabel Title;
    public UILabel Detail;

    public UISprite SkillSprite;

	public GameObject Skill;
    public GameObject Parent;

	public void Show(string title,string Detai,string spriteName)
    {
        Parent.SetActive(true);
		gameObject.SetActive(true);
        Skill.SetActive(true);
        // Title is optional and is skipped when unassigned, whereas Detail and SkillSprite must be
        // set.
        if(Title)
            Title.text = LocalizationManager.GetInstance().GetString(title);
        Detail.text = LocalizationManager.GetInstance().GetString(Detai);
        SkillSprite.spriteName = spriteName;

        UpdateSize();
	}
	//点击确定关闭PopWarning窗口
	public override void OnConfirm (GameObject go)
	{

		gameObject.SetActive (false);
        Parent.SetActive(false);
	}
}
