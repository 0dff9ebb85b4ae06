/*
 * Fills the stats panel for the highlighted team slot, or for the player through ShowPlayer. Show
 * reads RoleBase.HighlightRoleItemManage and does nothing beyond activating the base panels when
 * no slot with a role is highlighted. It derives the same two team-skill entries as RoleBase.Init.
 * Those entries decide which skill icons and stars appear. ShowPlayer hides every assistant-only
 * part and shows only name and stats. Hide deactivates the detail and name panels.
 */
using UnityEngine;

public class TeamCompare : UIPageController 
{
    public UILabel Hp;
    public UILabel Atk;
    public UILabel Def;
    public UILabel effectHp;
    public UILabel effectAtk;
    public UILabel effectDef;
    public UISprite mIcon;
    public UILabel Race;
    public UILabel Name;
    public GameObject ShowDetail;
	public SkillIconManage[] SkillIconManage;
	public SlotEquipment WeaponAccessShow;
    public GameObject SellButton;
    public GameObject UpgradeButton;
    public GameObject AssistantOnly;
    public GameObject NameParent;
    public GameObject starsRoot;
    public GameObject[] starsObjects;

    /// <summary>
    /// Recomputed on each Show from the highlighted assistant, with the same rule as RoleBase.Init.
    /// </summary>
    private ESkillType[] teamSkill = new ESkillType[]{ESkillType.TeamSkillNone, ESkillType.TeamSkillNone};

    public void Show()
    {
        ShowDetail.SetActive(true);
        NameParent.SetActive(true);
        WeaponAccessShow.gameObject.SetActive(false);
        if (RoleBase.HighlightRoleItemManage != null && RoleBase.HighlightRoleItemManage.mRole != null)
        {
            AssistantOnly.SetActive(true);
            SellButton.SetActive(true);
            // The label is written only when the button is active in the hierarchy, meaning all of
            // its parents are active too.
            if (SellButton.activeInHierarchy)
            {
                
                SellButton.GetComponentInChildren<UILabel>().text = LocalizationManager.GetInstance().GetString("BUTTON_SELL");
            }
            UpgradeButton.SetActive(true);
            SerializedAssistant assistant = RoleBase.HighlightRoleItemManage.mRole;
            Hp.text = assistant.GetParam(EParamName.HP).ToString();
            Atk.text = assistant.GetParam(EParamName.ATTACK).ToString();
            Def.text = assistant.GetParam(EParamName.DEFENSE).ToString();
		//实际上为等级的强化量
             effectHp.text = "+" + GameWorld.GetInstance().CreatureParam.GetHpImproved(assistant);
             effectAtk.text = "+" + GameWorld.GetInstance().CreatureParam.GetAttackImproved(assistant);
             effectDef.text = "+" + GameWorld.GetInstance().CreatureParam.GetDefenseImproved(assistant);
            Name.text = assistant.mName;
            // The race label is localized using the enum member's name as the key.
            Race.text = LocalizationManager.GetInstance().GetString(((ECreatureType)assistant.mType).ToString());
           
            if (mIcon != null)
            {
                mIcon.gameObject.SetActive(true);
                SetIcon(mIcon, (ECreatureType)assistant.mType);
            }

            if (assistant != null)
            {
                // Example: mColorTeamSkill 200 leaves the second entry as TeamSkillNone, which
                // also hides the stars below.
                if (assistant.mColorTeamSkill == 200)
                {
                    teamSkill[0] = (ESkillType)assistant.mTeamSkill;
                    teamSkill[1] = ESkillType.TeamSkillNone;
                }
                else
                {
                    teamSkill[0] = (ESkillType)assistant.mTeamSkill;
                    teamSkill[1] = (ESkillType)assistant.mColorTeamSkill;
                }
            }
            else
            {
                teamSkill[0] = ESkillType.TeamSkillNone;
                teamSkill[1] = ESkillType.TeamSkillNone;
            }
            if (this.SkillIconManage.Length >= 3)
            {
                if (this.SkillIconManage[0] != null)
                {
                    this.SkillIconManage[0].gameObject.SetActive(true);
                    this.SkillIconManage[0].SetSkill(assistant.mEquipments.mWeapon.skill, assistant.mEquipments.mWeapon.mType);
                }
                if (this.SkillIconManage[1] != null)
                {
                    // A team skill is shown only when it lies above TeamSkillNone and at most
                    // TeamMasterSkill; any other value hides that icon.
                    if ((int)teamSkill[0] > (int)ESkillType.TeamSkillNone && (int)teamSkill[0] <= (int)ESkillType.TeamMasterSkill)
                    {
                        this.SkillIconManage[1].gameObject.SetActive(true);
                        this.SkillIconManage[1].SetSkill(teamSkill[0]);
                    }
                    else
                    {
                        this.SkillIconManage[1].gameObject.SetActive(false);
                    }
                    if ((int)teamSkill[1] > (int)ESkillType.TeamSkillNone && (int)teamSkill[1] <= (int)ESkillType.TeamMasterSkill)
                    {
                        this.SkillIconManage[2].gameObject.SetActive(true);
                        this.SkillIconManage[2].SetSkill(teamSkill[1]);
                    }
                    else
                    {
                        this.SkillIconManage[2].gameObject.SetActive(false);
                    }
                }
            }

            //set the star
            if (teamSkill[1] != ESkillType.TeamSkillNone)
            {
                starsRoot.SetActive(true);
                for (int i = 0; i < assistant.mStarsLevel; i++)
                {
                    starsObjects[i].SetActive(true);
                }
                for (int i = assistant.mStarsLevel; i < starsObjects.Length; i++)
                {
                    starsObjects[i].SetActive(false);
                }
            }
            else
            {
                starsRoot.SetActive(false);
            }
            
        }

    }

    public void ShowPlayer()
    {
        ShowDetail.SetActive(true);
        SellButton.SetActive(false);
        UpgradeButton.SetActive(false);
        NameParent.SetActive(true);
        // Only the weapon slot's inner detail is hidden here, whereas Show hides the whole weapon
        // slot object.
        WeaponAccessShow.ShowDetail.SetActive(false);
        SerializedPlayer player = GameWorld.GetInstance().GetSerializedPlayer();
        // The player name is passed through localization as a key, unlike the assistant name,
        // which Show uses as is.
        Name.text = LocalizationManager.GetInstance().GetString(player.mName);
        Hp.text = player.GetParam(EParamName.HP).ToString();
        Atk.text = player.GetParam(EParamName.ATTACK).ToString();
        Def.text = player.GetParam(EParamName.DEFENSE).ToString();
        mIcon.gameObject.SetActive(false);
        Race.text = string.Empty;
        AssistantOnly.SetActive(false);
        starsRoot.SetActive(false);
    }
    public void Hide()
    {
        ShowDetail.SetActive(false);
        NameParent.SetActive(false);
    }
}
