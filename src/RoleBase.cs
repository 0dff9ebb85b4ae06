/*
 * Base class for team role slots, and also keeper of the single highlighted slot. Init derives the
 * two team-skill slots from mRole, and MyUpdate then fills the labels, icons, skill icons, stars,
 * model and revive bar from mRole and those skills. For that reason Init must run before MyUpdate.
 * The static HighlightRoleItemManage and HighRole are shared by every instance. HighLightItem
 * moves the highlight between slots and drives TeamCompare and the equipment list. refresh turns a
 * slot back into a blank one.
 */
using UnityEngine;

public class RoleBase :UIPageController
{
    /// <summary>
    /// Star sprites; MyUpdate shows the first mStarsLevel of them and hides the rest.
    /// </summary>
    public UISprite[] EliteStar;
    public enum Race
    {
        Warrior,
        Ranger,
        Magic,
        All,
    }

    #region member

    public UILabel mName;
    public UILabel mLevel;
    public UILabel CreatureType;
    public UISprite mIcon;
    public SkillIconManage[] SkillIconManage;

    //高亮
    public static SerializedAssistant HighRole;
    public static RoleBase HighlightRoleItemManage;
    public GameObject assistantPos;

    public UISprite HighlightBack;
    public GameObject HighlightBackFrame;

    public GameObject ExistAssistant;
    public GameObject AssistantBlank;

    public SerializedAssistant mRole;

    public InstantReviveBar m_ReviveBar;

	protected bool isElite = false;

    /// <summary>
    /// Filled by Init; the second entry stays TeamSkillNone when mColorTeamSkill is 200.
    /// </summary>
    private ESkillType[] teamSkill = new ESkillType[] { ESkillType.TeamSkillNone, ESkillType.TeamSkillNone };
    #endregion

    public virtual void Init()
    {
        if (mRole != null)
        {
        	isElite = IsElite();
            
            if (mRole.mColorTeamSkill == 200)
            {
                // Example: mTeamSkill 5 with mColorTeamSkill 200 gives {5, TeamSkillNone}; any
                // other mColorTeamSkill value goes into the second entry as is.
                teamSkill[0] = (ESkillType)mRole.mTeamSkill;
                teamSkill[1] = ESkillType.TeamSkillNone;
            }
            else
            {
                teamSkill[0] = (ESkillType)mRole.mTeamSkill;
                teamSkill[1] = (ESkillType)mRole.mColorTeamSkill;
            }
        }
    }
    
    #region Human Set

    public virtual void MyUpdate()
    {
        if (mRole == null)
        {
            return;
        }

        if (ExistAssistant != null)
        {
            ExistAssistant.SetActive(true);
        }
        if (AssistantBlank != null)
        {
            AssistantBlank.SetActive(false);
        }

        if (mName != null)
        {
            mName.text = mRole.mName;
        }
        if (mIcon != null)
        {
            SetIcon(mIcon, (ECreatureType)mRole.mType);
        }

        // At least three icon slots are required; index 2 is used without a null check once index
        // 1 is present.
        if (SkillIconManage.Length >= 3)
        {
            if (SkillIconManage[0] != null)
            {
                SkillIconManage[0].gameObject.SetActive(true);
                BaseSkillSetIcon(mRole);
                SkillIconManage[0].SetSkill(mRole.mEquipments.mWeapon.skill, mRole.mEquipments.mWeapon.mType);
            }
            if (SkillIconManage[1] != null)
            {
                // A team skill is shown only if it lies above TeamSkillNone and up to TeamMasterSkill;
                // anything else hides its icon.
                if ((int)teamSkill[0] > (int)ESkillType.TeamSkillNone && (int)teamSkill[0] <= (int)ESkillType.TeamMasterSkill)
                {
                    SkillIconManage[1].gameObject.SetActive(true);
                    SkillIconManage[1].SetSkill(teamSkill[0]);
                }
                else
                {
                    SkillIconManage[1].gameObject.SetActive(false);
                }
                if ((int)teamSkill[1] > (int)ESkillType.TeamSkillNone && (int)teamSkill[1] <= (int)ESkillType.TeamMasterSkill)
                {
                    SkillIconManage[2].gameObject.SetActive(true);
                    SkillIconManage[2].SetSkill(teamSkill[1]);
                }
                else
                {
                    SkillIconManage[2].gameObject.SetActive(false);
                }
            }

        }
        if (mLevel != null)
        {
            mLevel.text = "LV" + mRole.mLevel;
        }
		// Example: mStarsLevel 2 with five star sprites shows stars 0–1 and hides stars 2–4.
		for(int i=0; i < mRole.mStarsLevel; i++)
		{
			EliteStar[i].gameObject.SetActive(true);
		}
		for(int i=mRole.mStarsLevel; i < EliteStar.Length; i++)
		{
			EliteStar[i].gameObject.SetActive(false);
		}
        // The model is loaded with the role's readiness, and the revive bar shows the dead state
        // exactly when the role is not ready to fight.
        LoadPrefab(mRole, mRole.mLevel,mRole.isReadyToFight);
        SetReviveBarActive(!mRole.isReadyToFight);
    }

    //刷新当前助手的模型，换装的时候会用到
    public void RefreshPrefab()
    {
        LoadPrefab(mRole, mRole.mLevel, mRole.isReadyToFight);
        SetReviveBarActive(!mRole.isReadyToFight);
    }

    /// <summary>
    /// Relies on the declared order of ECreatureType: each race is a contiguous range, and any type
    /// outside the three ranges maps to All.
    /// </summary>
    public static Race RaceType(ECreatureType Type)
    {
        if ((Type >= ECreatureType.SOLDIER_ZOMBIE) && (Type <= ECreatureType.ZEALOT_ZOMBIE))
        {
            return RoleBase.Race.Warrior;
        }
        else if ((Type >= ECreatureType.ARCHER_ZOMBIE) && (Type <= ECreatureType.POISONSAC_ZOMBIE))
        {
            return RoleBase.Race.Ranger;
        }
        else if ((Type >= ECreatureType.FIREMAGE_ZOMBIE) && (Type <= ECreatureType.LICH_ZOMBIE))
        {
            return RoleBase.Race.Magic;
        }
        return RoleBase.Race.All;
    }

    public virtual void refresh()
    {
        // Clearing mRole makes MyUpdate, OnClick and HighLightStep return early for this slot
        // until a role is assigned again.
        mRole = null;
        if (ExistAssistant != null)
        {
            ExistAssistant.SetActive(false);
        }
        if (AssistantBlank != null)
        {
            AssistantBlank.SetActive(true);
        }
        DeleTitleRole();

        if (m_ReviveBar)
            m_ReviveBar.BackLiveState();
    }
    #endregion

    //Elite
    public bool IsElite()
    {
        // Reads mRole without a null check, so mRole must be set first, as Init ensures. Returns
        // true only when the colour team skill is neither 200 nor TeamSkillNone.
        if (mRole.mColorTeamSkill != 200 && mRole.mColorTeamSkill != (int)ESkillType.TeamSkillNone)
            return true;
        else 
            return false;
    }

    private void SetReviveBarActive(bool active = true)
    {
        if (m_ReviveBar != null)
        {
            if (active)
            {
                m_ReviveBar.BackDieState();
            }
            else
            {
                m_ReviveBar.BackLiveState();
            }
        }
    }

    private void BaseSkillSetIcon(SerializedAssistant serializeAssist)
    {
        ESkillType skilltype = serializeAssist.GetSkill();
    }

    #region 高亮
    public void OnClick()
    {
        if (mRole == null)
        {
            return;
        }

        // Proceeds when the clicked slot is not the current highlight, or when the current
        // highlight's frame is active. Clicking the already highlighted slot while its frame is
        // hidden does nothing.
        if (HighlightRoleItemManage != this || (HighlightRoleItemManage != null && HighlightRoleItemManage.HighlightBackFrame != null && HighlightRoleItemManage.HighlightBackFrame.activeSelf == true))
        {
            HighLightStep();
        }
    }

    public void HighLightStep()
    {
        if (mRole == null)
        {
            return;
        }

        // The highlight is moved first, because TeamCompare.Show and sRefreshRole read the new
        // HighlightRoleItemManage.
        HighLightItem(this);
        PageSwitch.GetInstance().TeamCompare.Show();
        if (EquipmentListManage.GetInstance())
            EquipmentListManage.GetInstance().SelectedIsWeapon = false;
        UIUpgrade.sRefreshAssistant();
        UITransform.sRefreshRole(HighlightRoleItemManage);
    }

    /// <summary>
    /// Turns off the previous slot's back and frame, then stores Item. A null or empty Item clears
    /// HighRole and hides TeamCompare. Whenever the equipment list exists, its highlight is
    /// cleared.
    /// </summary>
    public static void HighLightItem(RoleBase Item)
    {
        if(HighlightRoleItemManage != null)
        {
            HighlightRoleItemManage.HighlightBack.gameObject.SetActive(false);
        }
        if (HighlightRoleItemManage && HighlightRoleItemManage.HighlightBackFrame)
        {
            HighlightRoleItemManage.HighlightBackFrame.SetActive(false);
        }
        HighlightRoleItemManage = Item;
        if (Item != null && Item.mRole != null)
        {
            HighlightRoleItemManage.HighlightBack.gameObject.SetActive(true);
            if (HighlightRoleItemManage.HighlightBackFrame)
            {
                HighlightRoleItemManage.HighlightBackFrame.SetActive(false);
            }
            HighRole = Item.mRole;
        }
        else 
        {
            HighRole = null;
            PageSwitch.GetInstance().TeamCompare.Hide();
        }
        if (EquipmentListManage.GetInstance())
            EquipmentListManage.GetInstance().SetEquipmentHighLight(null);
    }

    #endregion
    /// <summary>
    /// Applies the new weapon type to both the slot's RoleObj model and the assistantPos object.
    /// </summary>
    public void ChangeWeapon(EqType newType)
    {
        GameWorld.ChangeWeapon(this.RoleObj, newType);
        GameWorld.ChangeWeapon(this.assistantPos, newType);
    }
}
