/*
 * Fills a page of labels, a star widget and skill icons from one SerializedAssistant passed to
 * Show, and activates the page's GameObject. The two team skills are cached in an array field
 * before the icon code reads them. IsElite uses the same mColorTeamSkill test that Show uses to
 * choose between zero stars and the star level.
 */
using UnityEngine;

public class AssistantShowManage : UIPageController {
	
	//图标
	public UISprite mIcon;
    /// <summary>
    /// Holds the primary and color team skills from the latest Show call; both start as
    /// TeamSkillNone.
    /// </summary>
    private ESkillType[] teamSkill = new ESkillType[2] { ESkillType.TeamSkillNone, ESkillType.TeamSkillNone };
    //角色属性
    public UILabel Name;
    public UILabel Hp;
    public UILabel Atk;
    public UILabel Def;
    public UILabel Lv;
    public PopupSkillIcon[] SkillIconManage;
    public UIStarsIcon eliteStar;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show(SerializedAssistant mRole)
    {
		// A null assistant leaves the page inactive and its labels unchanged.
		if(mRole == null) return;
		
		//属性值
		this.gameObject.SetActive(true);
		SerializedAssistant sAssistant = mRole;
		Hp.text = sAssistant.GetParam(EParamName.HP , 0).ToString();
		Atk.text = sAssistant.GetParam(EParamName.ATTACK, 0).ToString();
		Def.text = sAssistant.GetParam(EParamName.DEFENSE, 0).ToString();
		Name.text = sAssistant.mName;
		Lv.text = "LV" + sAssistant.mLevel;
		

        if (mIcon != null)
        {
            SetIcon(mIcon, (ECreatureType)sAssistant.mType, true);
        }  
		if(sAssistant!=null)
        {
			// At 200 only one team skill is kept and no stars are shown; otherwise the color team
			// skill fills slot two and the stars come from mStarsLevel.
			if(sAssistant.mColorTeamSkill == 200)
            {
                teamSkill[0] = (ESkillType)sAssistant.mTeamSkill;
                teamSkill[1] = ESkillType.TeamSkillNone;
                eliteStar.Show(0);
            }
            else
            {
				teamSkill[0] = (ESkillType)sAssistant.mTeamSkill;
				teamSkill[1] = (ESkillType)sAssistant.mColorTeamSkill;
				eliteStar.Show(sAssistant.mStarsLevel);
            }
                   
        }
        else
        {
            eliteStar.Show(0);
        }

        // Slots 0 to 2 are all used below, so icons are set only when at least three exist.
        if (SkillIconManage.Length >= 3)
        {
            if (SkillIconManage[0] != null)
            {
                SkillIconManage[0].gameObject.SetActive(true);
				SkillIconManage[0].SetSkill(sAssistant.mEquipments.mWeapon.skill,sAssistant.mEquipments.mWeapon.mType);
            }
            if (SkillIconManage[1] != null)
            {
                // Only values from 201 to 224 get an icon, so a stored 200 hides the icon.
                if ((int)teamSkill[0] > 200 && (int)teamSkill[0] <= 224)
                {
                    SkillIconManage[1].gameObject.SetActive(true);
                    SkillIconManage[1].SetSkill(teamSkill[0]);
                }
                else
                    SkillIconManage[1].gameObject.SetActive(false);
                if ((int)teamSkill[1] > 200 && (int)teamSkill[1] <= 224)
                {
                    SkillIconManage[2].gameObject.SetActive(true);
                    SkillIconManage[2].SetSkill(teamSkill[1]);
                }
                else
                    SkillIconManage[2].gameObject.SetActive(false);
            }           
        }


    }

    public bool IsElite(SerializedAssistant mRole)
    {
        // Returns false only when mColorTeamSkill is 200, the case where Show displays zero stars.
        if (mRole.mColorTeamSkill == 200 || mRole.mColorTeamSkill == 200)
        {
            return false;
        }
        return true;
    }
}
