using UnityEngine;

public class UISkillIcon : MonoBehaviour {
	public UISprite skillIcon;
	public ESkillType skillType;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
        // Empty skill slots show no popup.
        if (skillType != ESkillType.TeamSkillNone)
        {
            LocalizationManager msg = LocalizationManager.GetInstance();
            UIMessageBox.GetInstance().PopupManage.Show(msg.GetSkillTitle(skillType), msg.GetSkillDetail(skillType), skillIcon.spriteName);
        }
	}
}
