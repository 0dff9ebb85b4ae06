/*
 * Runs the role transformation page: it reads the highlighted role, fills the left panel with it,
 * and builds a level-1 preview of its transformed form in transformedAssistant for the right
 * panel. Pressing the transform button checks the bottle stock and opens a confirm or no-potion
 * message box, whose answer returns through OnButtonClick. Confirming copies the preview into the
 * real role, spends bottles, plays the effect and records first-time transforms for the
 * achievement. A transformedAssistant.mType of 255 means no preview exists, and the static
 * sInstance lets other code refresh the page only while it is enabled.
 */
using UnityEngine;

public class UITransform : SwitchMange, UIMsgListener {
    #region public variables
    public UILabel roleName = null;
    public UIAssistantPos assistantPos; // 左边的角色位置显示
    public UIAssistantPos transformAssistPos; // 右边的窗口
    public UISprite leftRoleIcon;
    public UILabel roleLevel;
    public GameObject[] leftRoleSkills;
    public UISprite[] leftRoleSkillSprites;
    public UISprite rightRoleIcon;
    public GameObject[] rightRoleSkills;
    public UISprite[] rightSkillSprites;
    public GameObject rightRole;
    public UILabel medicineLeftNum;
    public UILabel medicineRequireNum;
    public GameObject transformButton;
    public UILabel roleType;
    public UILabel roleDescrip;
    public UILabel level;
    public UILabel baseHp;
    public UILabel baseATK;
    public UILabel baseDEF;
    public UILabel leaderBonusHp;
    public UILabel leaderBonusATK;
    public UILabel leaderBonusDEF;
    public GameObject scrollInfo;
    public GameObject leftRole;
    
    // message non-centers
    public GameObject messageEmpty;
    public GameObject messageCannot;
    #endregion
    /// <summary>
    /// Preview of the highlighted role after transformation. RefreshRole rebuilds it, and
    /// DoTransform copies it into the real role.
    /// </summary>
    private SerializedAssistant transformedAssistant = new SerializedAssistant();

    public GameObject VFX_LevelUp;

    public UILabel ConvertionLabel;

    public UIStarsIcon leftStarIcon;

    public UIStarsIcon rightStarIcon;
	
    /// <summary>
    /// Hooks the transform button and gives both model slots their loaders. RefreshWithDelegate on
    /// assistantPos and transformAssistPos then calls loadLeftRole and loadRightRole.
    /// </summary>
    void Awake()
    {
        UIEventListener listener = UIEventListener.Get(transformButton);
        listener.onClick += OnTransform;

        assistantPos.loadPrefab += loadLeftRole;
        transformAssistPos.loadPrefab += loadRightRole;

        transformedAssistant.Reset();
    }

    #region UnityEngine monobehavior
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// sInstance is set only while the page is enabled, so sRefreshRole calls from elsewhere are
    /// dropped while it is hidden.
    /// </summary>
    void OnEnable()
    {
        sInstance = this;
    }

    void OnDisable()
    {
        sInstance = null;
    }
    #endregion

    #region IPageOperation && SwitchMange
    public override void Show()
    {
		// The preview is reset before anything else so that a previous role's preview can be
		// neither shown nor transformed.
		transformedAssistant.Reset();
		DisplayMedicineNum();
        // Activating the object runs OnEnable, which sets sInstance. The sRefreshRole call below
        // goes through sInstance, so moving this line after it could skip the refresh on the first
        // show.
        gameObject.SetActive(true);
        //refresh background
        PageSwitch.GetInstance().BackGround.Show();

        //refresh role
        sRefreshRole(RoleBase.HighlightRoleItemManage);

        VFX_LevelUp.SetActive(false);
    }
    
    public override void Hide()
    {
        gameObject.SetActive(false);
        PageSwitch.GetInstance().BackGround.Hide();
    }
    #endregion

    #region Common Role Buttons 
    /// <summary>
    /// Requires a preview and a highlighted role, and costs the role's star level in bottles with a
    /// minimum of one. A role with 0 stars needs 1 bottle; one with 3 stars needs 3.
    /// </summary>
    bool CanTransform()
    {
        RoleBase next = RoleBase.HighlightRoleItemManage;
        if (IsTransformOK() && next != null && next.mRole != null)
        {
            int curMediNum = Economic.GetInstance().GetMedicineNum(MedicinalType.BOTTLE_TRANSFORM);
            int requireNum = (next.mRole.mStarsLevel == 0) ? 1 : next.mRole.mStarsLevel;
            if (curMediNum >= requireNum)
            {
                return true;
            }
        }
        return false;
    }
    void DoTransform()
    {
        // CanTransform is checked again because the stock or the highlight may have changed while
        // the confirm box was open.
        if (CanTransform())
        {
            // The target type is read here because the preview is reset below, and the achievement
            // checks need the type that was applied.
            ECreatureType transformType = (ECreatureType)transformedAssistant.mType;
            RoleBase control = RoleBase.HighlightRoleItemManage;
            if (control.mRole != null && control != null)
            {
                int requireNum = (control.mRole.mStarsLevel == 0) ? 1 : control.mRole.mStarsLevel;
                // The role is unequipped before its data is overwritten from the preview.
                GoodBuy.Unequip(control.mRole);
                PlayVFX();
                control.mRole.DeepCopy(transformedAssistant);
                transformedAssistant.Reset();

                // A negative change removes requireNum bottles from stock, the same amount
                // CanTransform checked.
                Economic.GetInstance().ChangeMedicineNum(MedicinalType.BOTTLE_TRANSFORM, -requireNum);
                DisplayMedicineNum();
                control.MyUpdate();
				// refresh the role
	            RefreshRole(control);
                UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("CONVERTION_SUCCESS"),
                                              (byte)UIMsgBox.EButtonLayout.EConsumption);
                AudioManager.GetInstance().PlaySound(ESoundName.sound_summon_finish);
                GlobalState globalState = GameApp.GetInstance().GetGlobalState();
                bool needSave = false;
                // Each of the three target types sets its own global flag the first time it is
                // produced. Only such a first time adds the achievement score and saves, so
                // repeating a type earns nothing more.
                if (!globalState.TransformedZealot && transformType == ECreatureType.ZEALOT_ZOMBIE)
                {
                    globalState.TransformedZealot = true;
                    needSave = true;
                }
                else if (!globalState.TransformedPoisonsac && transformType == ECreatureType.POISONSAC_ZOMBIE)
                {
                    globalState.TransformedPoisonsac = true;
                    needSave = true;
                }
                else if (!globalState.TransformedLich && transformType == ECreatureType.LICH_ZOMBIE)
                {
                    globalState.TransformedLich = true;
                    needSave = true;
                }
                if (needSave)
				{
					Achievement.GetInstance().AddAchievementScore(EAchievermentType.DISTINCTIVE, true);
                    GameApp.GetInstance().Save();
                }
            }
        }
    }

    /// <summary>
    /// Clearing every particle system and toggling the object off and on restarts the effect from
    /// the beginning, even while a previous transform's effect is still playing.
    /// </summary>
    private void PlayVFX()
    {
        ParticleSystem[] allEffect = VFX_LevelUp.GetComponentsInChildren<ParticleSystem>();

	    for(int i = 0; i < allEffect.Length; ++i)
	    {
		    if(allEffect[i] != null)
		    {
			    allEffect[i].Clear();			    
		    }
	    }

        VFX_LevelUp.SetActive(false);
        VFX_LevelUp.SetActive(true);
    }

    /// <summary>
    /// Runs the same checks as CanTransform, but only to choose which box to open. The event id
    /// tags the box so OnButtonClick can tell a confirm from a shop prompt. With no preview or
    /// role, no box opens.
    /// </summary>
    private void OnTransform(GameObject go)
    {
        RoleBase next = RoleBase.HighlightRoleItemManage;
        if ( IsTransformOK() && next != null && next.mRole != null)
        {
            int curMediNum = Economic.GetInstance().GetMedicineNum(MedicinalType.BOTTLE_TRANSFORM);
            int requireNum = (next.mRole.mStarsLevel == 0) ? 1 : next.mRole.mStarsLevel;
            if (curMediNum >= requireNum)
            {
			    UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("MESSAGE_TRANSFORM"), 
                                              (byte)UIMsgBox.EButtonLayout.EConsumptionCancel, (byte)EMessageType.ETransform);
            }
			else
			{
				// 药品不足
			    UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("MESSAGE_NOPOTION"),
                                              (byte)UIMsgBox.EButtonLayout.EConsumptionCancel, (byte)EMessageType.ENoPotionTransform);
			}
        }
    }

    /// <summary>
    /// Fills the left panel from roleBase and builds transformedAssistant from it. When roleBase or
    /// its role is null, the preview is marked with 255 and ShowTransformedRole clears the panels.
    /// </summary>
    private void RefreshRole(RoleBase roleBase)
    {
        bool isRoleEmpty = false;
        if (roleBase != null && roleBase.mRole != null)
        {
            roleName.text = roleBase.mRole.mName;
			roleLevel.text = "LV" + roleBase.mRole.mLevel;
            leftRoleIcon.spriteName = Assistant.GetCarerrIcon((ECreatureType)roleBase.mRole.mType);
            leftStarIcon.Show(roleBase.mRole.mStarsLevel);
            // Skill slot i shows entry i of GetAllSkills, so each skill slot array must hold at
            // least three entries.
            ESkillType[] leftSkillDatas = GetAllSkills(roleBase.mRole);

            for (int i = 0; i < leftSkillDatas.Length; ++i)
            {
                if (leftSkillDatas[i] != ESkillType.TeamSkillNone)
                {
                    leftRoleSkills[i].SetActive(true);
                    leftRoleSkillSprites[i].spriteName = Assistant.GetSkillIcon(leftSkillDatas[i]);
                    UISkillIcon uiSkillIcon = leftRoleSkills[i].GetComponent<UISkillIcon>();
                    uiSkillIcon.skillType = leftSkillDatas[i];
                    uiSkillIcon.skillIcon = leftRoleSkillSprites[i];
                }
                else
                {
                    leftRoleSkills[i].SetActive(false);
                }
            }

            ECreatureType transformType = Assistant.GetTransformType((ECreatureType)roleBase.mRole.mType);
            if (transformType != ECreatureType.CREATURE_NONE)
            {
                // The preview is a copy of the role set to level 1 and the transformed type, and
                // Init runs after those fields change.
                transformedAssistant.DeepCopy(roleBase.mRole);
                transformedAssistant.mLevel = 1;
                transformedAssistant.mType = (byte)transformType;
                transformedAssistant.Init();

                // Shows the bottle cost using the same rule as CanTransform: 0 or 1 star shows X1,
                // and 4 stars shows X4.
                ConvertionLabel.text = "X" + ((transformedAssistant.mStarsLevel > 1) ? transformedAssistant.mStarsLevel.ToString() : "1");
            }
            else
            {
                ConvertionLabel.text = "X1";
                // The none type is written into mType; IsTransformOK treats only 255 as no
                // preview.
                transformedAssistant.mType = (byte)transformType;
            }
        }
        else
        {
            transformedAssistant.mType = 255;
            // when role is null, display nothing
            isRoleEmpty = true;
        }

        // Reloads the left model through loadLeftRole.
        assistantPos.RefreshWithDelegate();
		ShowTransformedRole(isRoleEmpty);
    }

    void DisplayMedicineNum()
    {
        // Concatenating with string.Empty turns the count into text.
        medicineLeftNum.text = string.Empty + Economic.GetInstance().GetMedicineNum(MedicinalType.BOTTLE_TRANSFORM);
    }

    bool IsTransformOK()
    {
        return transformedAssistant.mType != 255;
    }

	/// <summary>
	/// Fills the right panel from the preview when one exists. Otherwise it chooses Clear when no
	/// role is highlighted and Cannot when one is.
	/// </summary>
	void ShowTransformedRole(bool isEmpty)
	{
        if (IsTransformOK())
        {
            rightRoleIcon.spriteName = Assistant.GetCarerrIcon((ECreatureType)transformedAssistant.mType);
            ESkillType[] rightSkillDatas = GetAllSkills(transformedAssistant);
            for (int i = 0; i < rightSkillDatas.Length; ++i)
            {
                ESkillType curSkill = rightSkillDatas[i];
                if (curSkill != ESkillType.TeamSkillNone)
                {
                    rightRoleSkills[i].SetActive(true);
                    // Slot 0 holds the weapon skill. On the preview it shows the unknown sprite
                    // with TeamSkillNone, so clicking it opens no popup, because UISkillIcon
                    // ignores that type.
                    if (i != 0)
                    {
                        rightSkillSprites[i].spriteName = Assistant.GetSkillIcon(curSkill);
                        UISkillIcon temp = rightRoleSkills[i].GetComponent<UISkillIcon>();
                        temp.skillIcon = rightSkillSprites[i];
                        temp.skillType = curSkill;
                    }
                    else
                    {
                        rightSkillSprites[i].spriteName = "unknown";
                        UISkillIcon temp = rightRoleSkills[i].GetComponent<UISkillIcon>();
                        temp.skillIcon = rightSkillSprites[i];
                        temp.skillType = ESkillType.TeamSkillNone;
                    }
                }
                else
                {
                    rightRoleSkills[i].SetActive(false);
                }
            }
            roleType.text = GetTransformedName();
            roleDescrip.text = GetTransformedDetails();
            level.text = string.Empty + transformedAssistant.mLevel;
            baseHp.text = string.Empty + transformedAssistant.GetBasicParam(EParamName.HP, 0);
            baseATK.text = string.Empty + transformedAssistant.GetBasicParam(EParamName.ATTACK, 0);
            baseDEF.text = string.Empty + transformedAssistant.GetBasicParam(EParamName.DEFENSE, 0);
            // Leader bonus values come from the shared creature parameters applied to the preview.
            CreatureParameter tempCparam = GameWorld.GetInstance().CreatureParam;
            leaderBonusHp.text = "+" + tempCparam.GetHpImproved(transformedAssistant);
            leaderBonusATK.text = "+" + tempCparam.GetAttackImproved(transformedAssistant);
            leaderBonusDEF.text = "+" + tempCparam.GetDefenseImproved(transformedAssistant);

            // Reloads the right model through loadRightRole, which returns a model only while
            // IsTransformOK is true.
            transformAssistPos.RefreshWithDelegate();
    
            rightStarIcon.Show(transformedAssistant.mStarsLevel);
            Show(EShowStatus.Normal);
        }
        else
        {
            if (RoleBase.HighRole == null)
            {
                Show(EShowStatus.Clear);
            }
            else
            {
                Show(EShowStatus.Cannot);
            }
        }

        // With no role at all, both messages are hidden after Show, overriding the message that
        // Clear or Cannot turned on.
        if (isEmpty)
        {
            messageEmpty.SetActive(false);
            messageCannot.SetActive(false);
        }
    }
	#endregion

    #region static interface
    private static UITransform sInstance = null;
    /// <summary>
    /// Entry point for other code to refresh the page; it does nothing while the page is disabled.
    /// </summary>
    public static void sRefreshRole(RoleBase roleBase)
    {
        if (null != sInstance)
        {
            sInstance.RefreshRole(roleBase);
        }
    }
    #endregion
    /// <summary>
    /// Model loader for the left slot: a duplicate of the highlighted role's model, or null when no
    /// role is highlighted.
    /// </summary>
    public GameObject loadLeftRole()
    {
        if (RoleBase.HighlightRoleItemManage != null)
        {
            return (RoleBase.HighlightRoleItemManage.DuplicateRole());
        }
        return null;
    }

    /// <summary>
    /// Model loader for the right slot. The third argument is true when the preview has a colour
    /// team skill, and the weapon and hat come from its equipment.
    /// </summary>
    GameObject loadRightRole()
    {
        if (IsTransformOK())
        {
            return UIPageController.LoadPrefabInMenu((ECreatureType)transformedAssistant.mType, -1, 
                            !(transformedAssistant.mColorTeamSkill == (byte)ESkillType.TeamSkillNone), null,
                            transformedAssistant.mEquipments.GetWeaponType(), transformedAssistant.mEquipments.GetHatType(), true);
        }

        return null;
    }

    #region Strings
    /// <summary>
    /// Only the three supported target types have names; any other type logs an error and yields an
    /// empty string. GetTransformedDetails follows the same rule.
    /// </summary>
    string GetTransformedName()
    {
        ECreatureType type = (ECreatureType)transformedAssistant.mType;
        LocalizationManager msg = LocalizationManager.GetInstance();
		if (type == ECreatureType.ZEALOT_ZOMBIE)
		{
			return msg.GetString("ZEALOT_ZOMBIE");
		}
		else if (type == ECreatureType.POISONSAC_ZOMBIE)
		{
			return msg.GetString("POISONSAC_ZOMBIE");
		}
		else if (type == ECreatureType.LICH_ZOMBIE)
		{
			return msg.GetString("LICH_ZOMBIE");
		}
        Debug.LogError("Unsupported transform type " + type);
        return string.Empty;
    }

    string GetTransformedDetails()
    {
        ECreatureType type = (ECreatureType)transformedAssistant.mType;
        LocalizationManager msg = LocalizationManager.GetInstance();
		if (type == ECreatureType.ZEALOT_ZOMBIE)
		{
			return msg.GetString("ZEALOT_DETAIL");
		}
		else if (type == ECreatureType.POISONSAC_ZOMBIE)
		{
			return msg.GetString("POISONSAC_DETAIL");
		}
		else if (type == ECreatureType.LICH_ZOMBIE)
		{
			return msg.GetString("LICH_DETAIL");
		}
        Debug.LogError("Unsupported transform type " + type);
        return string.Empty;
    }

    enum EShowStatus
    {
        Empty = 0,
        Cannot,
        Normal,
        Clear,
    }

    /// <summary>
    /// Empty shows messageEmpty. Clear hides both roles but shows messageCannot. Cannot keeps the
    /// left role, reloads it and shows messageCannot. Normal shows both roles and the info panel
    /// and hides both messages.
    /// </summary>
    void Show(EShowStatus status)
    {
        if (status == EShowStatus.Empty)
        {
            rightRole.SetActive(false);
            leftRole.SetActive(false);
            scrollInfo.SetActive(false);
            roleType.gameObject.SetActive(false);
            roleDescrip.gameObject.SetActive(false);
            
            messageEmpty.SetActive(true);
            messageCannot.SetActive(false);
            roleName.text = string.Empty;
        }
        else if (status == EShowStatus.Cannot)
        {
            rightRole.SetActive(false);
            leftRole.SetActive(true);
            assistantPos.RefreshWithDelegate();
            scrollInfo.SetActive(false);
            roleType.gameObject.SetActive(false);
            roleDescrip.gameObject.SetActive(false);

            messageEmpty.SetActive(false);
            messageCannot.SetActive(true);
        }
        else if (status == EShowStatus.Clear)
        {
            rightRole.SetActive(false);
            leftRole.SetActive(false);
            scrollInfo.SetActive(false);
            roleType.gameObject.SetActive(false);
            roleDescrip.gameObject.SetActive(false);

            messageEmpty.SetActive(false);
            messageCannot.SetActive(true);
            roleName.text = string.Empty;
        }
        else if (status == EShowStatus.Normal)
        {
            rightRole.SetActive(true);
            leftRole.SetActive(true);
            scrollInfo.SetActive(true);
            roleType.gameObject.SetActive(true);
            roleDescrip.gameObject.SetActive(true);

            messageEmpty.SetActive(false);
            messageCannot.SetActive(false);
        }
    }
    #endregion 

    #region ElementOperation
    /// <summary>
    /// The order is weapon skill, team skill, colour team skill, which the slot arrays and the slot
    /// 0 special case rely on.
    /// </summary>
    ESkillType[] GetAllSkills(SerializedAssistant sa)
    {
        return new ESkillType[] { ((ESkillType)(sa.mEquipments.mWeapon.skill)), ((ESkillType)(sa.mTeamSkill)),
                                  ((ESkillType)(sa.mColorTeamSkill)) };
    }
    #endregion

    #region Messageboxes
    /// <summary>
    /// The box is closed first for every answer. OK on a transform prompt performs the transform,
    /// OK on a no-potion prompt opens the shop, and any other answer only closes the box.
    /// </summary>
    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        UIMsgBox.instance.CloseMessage();
        if (whichMsg.EventId == (byte)EMessageType.ETransform && buttonId == UIMsg.UIMsgButton.OK)
        {
            DoTransform();
        }
        else if (whichMsg.EventId == (byte)EMessageType.ENoPotionTransform && buttonId == UIMsg.UIMsgButton.OK)
        {
			PageSwitch.GetInstance().HandleMessage(PageMessage.PageShop, null);
        }
    }
    #endregion
}
