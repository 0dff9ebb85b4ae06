/*
 * Singleton that runs the in-game HUD for a battle and the menu scene changes around it. Init
 * creates the achievement popup and IAP objects once and keeps them across scene loads. Begin
 * finds or creates the HUD, switches the HUD atlas to the current language, and caches the
 * portraits, compass and hint parent that the display, danger and compass methods rely on. End
 * drops those references again. Update must be called every frame to steer the compass and run the
 * victory countdown. UpdateAchievement separately shows the queued achievement, wave and buff
 * popups one at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDefine;

public class HUDManager
{
    /// <summary>
    /// Created when the type first loads, but only the field initializers run, so Init and Begin
    /// must still be called before use.
    /// </summary>
    private static HUDManager ME = new HUDManager();

    public static HUDManager GetInstance() { return ME; }

    /// <summary>
    /// Each value indexes InGameHUD.ScreenText in DisplayScreen2DText, so this order must match
    /// that array.
    /// </summary>
    public enum EScreen2DText
    {
        RED,
        WHITE,
        GREEN,
        LARGE,
        GOLD,
        ORE,
        WAVE,
        DOUBLE_HIT,
        WEAPON
    };
    /// <summary>
    /// LoadMenuScene indexes this table by the EMenuState value, so entries must follow that enum's
    /// order. An empty string means the state has no scene to load.
    /// </summary>
    private static string[] mLevelNamesEn =
    {
        "StartMenu_EN",			    // MTAIN_MENU_SCENE
        "Loading",			        // LOADING_SCENE
        "MultiScenes",			    // MULTI_SCENE
		"TeamSetup",			    // LOBBY_SCENE
		"Equipment_EN",			    // EQUIPMENT
		"Laboratory_EN",			    // LABORATORY
		"Skill_EN",				    // SKILL
        "MultiScenes",			    // BATTLE_SCENE
        "",			                // PLAYER_DEAD_SCENE
        "MultiScenes",			    // TREASURE_SCENE
        "Level_Suvival",            // SERVIVAL_SCENE
        "",			                //BATTLE_B_SCENE
    };
    /// <summary>
    /// Chinese counterpart of the table above, used when the current language is Chinese; it keeps
    /// the same index order.
    /// </summary>
    private static string[] mlevelNamesCh =
    {
        "StartMenu_C",			    // MTAIN_MENU_SCENE
		"Loading",			        // LOADING_SCENE
        "MultiScenes",			    // MULTI_SCENE
		"TeamSetup_CH",			    // LOBBY_SCENE
		"Equipment_CH",			    // EQUIPMENT
		"Laboratory_CH",			    // LABORATORY
		"Skill_CH",				    // SKILL
		"MultiScenes",			    // BATTLE_SCENE
		"",			                // PLAYER_DEAD_SCENE
		"MultiScenes",			    // TREASURE_SCENE
        "Level_Suvival",            // SERVIVAL_SCENE
        "",			                //BATTLE_B_SCENE
    };


    // Parameter
    public GameObject mHUD;
    public HudPopup PlayerPopup;
    /// <summary>
    /// Turns screen pixels into HUD units as manualHeight divided by Screen.height, for example 640
    /// / 1280 = 0.5.
    /// </summary>
    public static float Ratio;
    public static float HalfWidth;
    public static float HalfHeight;

    /// <summary>
    /// Parent for pooled blood bars, screen texts, criticals and passive popups; Restart hides all
    /// of its children.
    /// </summary>
    protected Transform mBloodBarParent;            // Global bloodbar parent
    private Collider[] mHudColliderList;

    protected EMenuState mHUDState;
    /// <summary>
    /// The state in force before the latest change in LoadMenuScene, read by GoBackPage.
    /// </summary>
    protected EMenuState mPrevHUDState;


    // restart
    ContinueCost mContinueCostTable;
    /// <summary>
    /// Written by SetContinueCost and returned by getContinueCost.
    /// </summary>
    int mNextContinueCost;
    UILabel mContinueCostLabel;
    /// <summary>
    /// Start time and flag for the one-second victory countdown in CountDown; this class only ever
    /// clears the flag.
    /// </summary>
    public float begainTime = 0;
    public bool countBegain = false;
    /// <summary>
    /// The popup and IAP objects are created only on the first call. Later calls only reset both
    /// menu states and set the achievement timer to a 2-second interval that does not repeat.
    /// </summary>
    public void Init()
    {
        mHUDState = EMenuState.NONE;
        mPrevHUDState = EMenuState.NONE;
		//Achievement
        if (mAchievementPopup == null)
        {
            // DontDestroyOnLoad keeps the popup alive across scene loads, which is why the null
            // check stops it being created twice.
            mAchievementPopup = (GameObject)GameObject.Instantiate(Resources.Load("UI/AchievementPopup"));
            GameObject.DontDestroyOnLoad(mAchievementPopup);
            mUIAchievementPopup = mAchievementPopup.GetComponent<UIAchievementPopup>();
            mAchievementPopup.SetActive(false);
        }
        mAchievementTimer.SetInterval(2.0f, false);
        //IAP
        if(mZombieIAP == null)
        {
            GameObject zombieIAP = (GameObject)GameObject.Instantiate(Resources.Load("IAP/IAP"));
            GameObject.DontDestroyOnLoad(zombieIAP);
            mZombieIAP = zombieIAP.GetComponent<ZombieIAP>();
            mZombieIAP.Hide();
        }
    }

    /// <summary>
    /// Fixed slots: 0 is the player portrait, and 1 and 2 are the assistant portraits, matching the
    /// 0 to 2 range that SetPlayerDangerous accepts.
    /// </summary>
    private void InitDangerousHints()
    {
        mDangerousHints[0] = InGameHUD.GetInstance().PlayerPortrait.GetComponent<UIDangerous>();
        mDangerousHints[1] = InGameHUD.GetInstance().AssistantPortrait[0].GetComponent<UIDangerous>();
        mDangerousHints[2] = InGameHUD.GetInstance().AssistantPortrait[1].GetComponent<UIDangerous>();
    }
    public void Begin()
    {
        mContinueCostTable = CreatureParameter.GetInstance().MoneySet.continueCost;

        // Reuses a HUD already in the scene. Only when none exists is the atlas switched and a new
        // HUD created.
        mHUD = GameObject.Find("HUD");

        if (mHUD == null)
        {
            GameObject HUDAtlas = Resources.Load("UI/HUDATLAS") as GameObject;

            if (HUDAtlas)
            {
                GameWorld.GetInstance().HUDAtlas = HUDAtlas.GetComponent<UIAtlas>();
            }
            GameObject NEWHUDAtlas = Resources.Load(GetAtlasPath(LocalizationManager.GetInstance().currentLanguage)) as GameObject;
            // Only when the language atlas differs from the current replacement is the old
            // replacement's texture unloaded and the base atlas pointed at the new one.
            if (GameWorld.GetInstance().HUDAtlas.replacement != (NEWHUDAtlas.GetComponent<UIAtlas>()))
            {
                Resources.UnloadAsset(HUDAtlas.GetComponent<UIAtlas>().replacement.spriteMaterial.mainTexture);
                if (NEWHUDAtlas)
                {
                    if (GameWorld.GetInstance().HUDAtlas)
                    {
                        GameWorld.GetInstance().HUDAtlas.replacement = NEWHUDAtlas.GetComponent<UIAtlas>();
                    }
                }
                NEWHUDAtlas = null;
            }
            // Frees every asset that nothing references any more, including any left over from the
            // swap.
            Resources.UnloadUnusedAssets();

            GameObject resHUD = (GameObject)Resources.Load("UI/HUD");
            mHUD = (GameObject)GameObject.Instantiate(resHUD);
			mHUD.transform.position = new Vector3(999, 999, 999); //hide HUD  
        }

        InitDangerousHints();

        PlayerPopup = InGameHUD.GetInstance().PlayerDeadPopup;
        // calculate ratio
        Ratio = (float)mHUD.GetComponent<UIRoot>().manualHeight / Screen.height;
        HalfWidth = Screen.width / 2f;
        HalfHeight = Screen.height / 2f;

        mBloodBarParent = InGameHUD.GetInstance().HintsFolder.transform;
        mInGameHUD = mHUD.GetComponent<InGameHUD>();

        mCompass = InGameHUD.GetInstance().Compass;
        mCompass.SetActive(false);
        // Stores the compass's starting up vector; ModifyCompass keeps this axis as up while it
        // turns the compass.
        mComparssInitUp = mCompass.transform.up;

        // Only BoxColliders that are active at this moment are captured, because
        // GetComponentsInChildren skips inactive objects by default.
        setHudColliderList();
        // Hands the HUD to ObjectPool; End sets it back to null.
        ObjectPool.mHud = mHUD;
    }

    public void End()
    {
        // The persistent achievement popup and IAP object from Init are left alive.
        GameObject.Destroy(mHUD);
        mHUD = null;
        this.PlayerPopup = null;

        mBloodBarParent = null;
        mCompass = null;
        mInGameHUD = null;

        countBegain = false;

        ObjectPool.mHud = null;

        for (int i = 0; i < mDangerousHints.Length; i++)
        {
            mDangerousHints[i] = null;
        }
    }

    /// <summary>
    /// deadTime is the death count that SetContinueCost uses to price the continue.
    /// </summary>
    public void ShowRestartButton(int deadTime)
    {
        SetContinueCost(deadTime);
        ShowPlayerDeadPopupWindow();
    }

    /// <summary>
    /// This class is not a MonoBehaviour, so the owner has to call this every frame.
    /// </summary>
    public void Update()
    {
        if (isShowCompass)
        {
            ModifyCompass();
        }

        CountDown();
    }

    // 2D screen text, such as add blood
    public void DisplayScreen2DText(Vector3 position, string text, EScreen2DText screen2DText, GameUnit unit = null)
    {
        // The enum value picks the prefab, and the pooled copy is moved under the hint parent.
        GameObject screenText = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().ScreenText[(int)screen2DText]);
        screenText.transform.parent = mBloodBarParent;

        UIScreenText script = screenText.GetComponent<UIScreenText>();
        script.Active(position, text, unit);
    }

    // double hit
    public void DisplayCritical(GameUnit unit, int decreaseHp, Vector3 offset)
    {
        GameObject screenText = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().CriticalPlayer);
        screenText.transform.parent = mBloodBarParent;

        UICritical script = screenText.GetComponent<UICritical>();
        script.Set(decreaseHp, unit, offset);
    }

    public void DisplayUsePassive(Vector3 position, string localId)
    {
        GameObject screen = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().UsePassive);
        screen.transform.parent = mBloodBarParent;

        UIUsePassive script = screen.GetComponent<UIUsePassive>();

        // Projects the world point into HUD space but keeps the prefab's own depth.
        Vector3 pos = GetScreen2DPos(position);
        pos.z = screen.transform.localPosition.z;

        // setup name
        string weaponName = LocalizationManager.GetInstance().GetString(localId);

        script.Set(weaponName, pos);
    }

    /// <summary>
    /// Does nothing if already in the requested state. Otherwise menu music starts and both states
    /// are updated, even when the table entry is empty and no scene is loaded.
    /// </summary>
    public void LoadMenuScene(EMenuState hudState)
    {
        if (mHUDState != hudState)
        {
            AudioManager.GetInstance().PlayMusic(ESoundName.music_menu, true);

            mPrevHUDState = mHUDState;
            mHUDState = hudState;

            if (LocalizationManager.GetInstance().currentLanguage == SystemLanguage.Chinese)
            {
                if (mlevelNamesCh[(int)hudState].Length > 0)
                    UILoadingScreen.LoadLevel(mlevelNamesCh[(int)hudState]);
            }
            else
            {
                if (mLevelNamesEn[(int)hudState].Length > 0)
                    UILoadingScreen.LoadLevel(mLevelNamesEn[(int)hudState]);
            }

        }
    }

    public void GoBackPage()
    {
        // Returns to the lobby only if the lobby was the previous state; every other case goes to
        // the multi scene.
        if (mPrevHUDState == EMenuState.LOBBY)
            LoadMenuScene(EMenuState.LOBBY);
        else
            LoadMenuScene(EMenuState.MULTI_SCENE);
    }

    public void SetRebirthCountDown(float timeLeft)
    {
        if (UIMultiplayerPanel.sInstance != null)
        {
            UIMultiplayerPanel.sInstance.rebirthCountDow.SetCountDown(timeLeft);
        }
    }

    public GameObject DisplayBloodbar(GameObject bloodBar)
    {
        GameObject o = ObjectPool.sGetInstance().HUDAllocate(bloodBar);
        if (o != null)
        {
            o.transform.parent = mBloodBarParent;
            // Halves the pooled bar's scale under the hint parent.
            o.transform.localScale = Vector3.one / 2f;       //hp bar relative size
        }
        return o;
    }

    public void SetFlagPlayer(int playerID, bool isByVenus)
    {
        if (UIMultiplayerPanel.sInstance != null)
        {
            UIMultiplayerPanel.sInstance.catchFlagCountDown.SetFlagPlayer(playerID, isByVenus);
        }
    }

    public void ShowPlayerDeadPopupWindow()
    {
        PlayerPopup.FailSpriteShow();
    }

    public void HidePlayerDeadPopupWindow()
    {
        PlayerPopup.HideFail();
    }

    public void SetContinueCost(int deadTime)
    {
        // A linear price capped at limit. With firstTime 10, eachTimeUp 5 and limit 30, the third
        // death costs 10 + 2*5 = 20. The sixth would cost 10 + 5*5 = 35, which is cut to 30.
        mNextContinueCost = mContinueCostTable.firstTime + (deadTime - 1) * mContinueCostTable.eachTimeUp;

        if (mNextContinueCost > mContinueCostTable.limit)
            mNextContinueCost = mContinueCostTable.limit;
    }

    public int getContinueCost()
    {
        return mNextContinueCost;
    }

#region CHAIN

    private void setHudColliderList()
    {
        mHudColliderList = mHUD.GetComponentsInChildren<BoxCollider>();
    }

    public void SetComboActive(bool isActive)
    {
        if (mInGameHUD != null && mInGameHUD.m_comboGameObject != null)
        {
            mInGameHUD.m_comboGameObject.SetActive(isActive);
        }
    }

    public void SetChainPercentActive(bool isActive)
    {
        if (mInGameHUD != null && mInGameHUD.m_chainPercentObject != null)
        {
            mInGameHUD.m_chainPercentObject.SetActive(isActive);
        }
    }

    public void SetCDProgressActive(bool isActive)
    {
        if (mInGameHUD != null && mInGameHUD.m_CDProgressObject != null)
        {
            mInGameHUD.m_CDProgressObject.SetActive(isActive);
        }
    }

#endregion CHAIN

    /// <summary> 
    /// return screen logical size
    /// </summary>
    public Vector2 GetNUIScreenSize()
    {
        // Before Begin or after End this falls back to raw pixels. Otherwise the width comes from
        // UIRatio for the fixed manualHeight.
        if (mHUD != null)
        {
            UIRoot root = mHUD.GetComponent<UIRoot>();
            UIRatio ratio = mHUD.GetComponent<UIRatio>();
            float width = ratio.CalculateWidth(root.manualHeight);

            return new Vector2(width, root.manualHeight);
        }
        else
        {
            return new Vector2(Screen.width, Screen.height);
        }
    }

    public void Restart()
    {
        // Hides every child of the hint folder, so pooled bars and texts from the last round no
        // longer show.
        for (int i = 0; i < mInGameHUD.HintsFolder.transform.childCount; i++)
        {
            mInGameHUD.HintsFolder.transform.GetChild(i).gameObject.SetActive(false);
        }

        DisableCompass(false);
        countBegain = false;

        // Cancels any Invoke still pending on the win popup.
        InGameHUD.GetInstance().PlayerWinPopup.CancelInvoke();
    }

    public void CountDown()
    {
        if (countBegain)
        {
            // Once at least one second has passed since begainTime, the flag is cleared and the
            // win music and win popup start, so this fires once per start.
            float t = Time.time - begainTime;
            if (t >= 1)
            {
                countBegain = false;
                AudioManager.GetInstance().PlayMusic(ESoundName.music_win, false);
                InGameHUD.GetInstance().PlayerWinPopup.WinSpriteShow(5f);
            }
        }
    }

    //Achievemnt
    public void PopupAchievement(EAchievermentType achievementType)
    {
        // Only queues the popup; UpdateAchievement shows it once the popup is free.
        mToPopupAchievementList.Add(achievementType);
    }

    public void PopupRewardWave(int waveNumber)
    {
        mRewardWaveList.Add(waveNumber);
    }

    public void PopupBuffFinishTip(EBuffDrugType type)
    {
        mBuffList.Add(type);
    }

    public void UpdateAchievement()
    {
        //Achievement
        if (mToPopupAchievementList.Count > 0 && !mAchievementPopup.activeSelf)
        {
            mUIAchievementPopup.DisplayAchievement(mToPopupAchievementList[0]);
            mAchievementTimer.Do();
            mToPopupAchievementList.RemoveAt(0);
        }
        //Wave
        if (mRewardWaveList.Count > 0 && !mAchievementPopup.activeSelf)
        {
            mUIAchievementPopup.DisplayWaveReward(mRewardWaveList[0]);
            mAchievementTimer.Do();
            mRewardWaveList.RemoveAt(0);
        }
        //Buff
        if (mBuffList.Count > 0 && !mAchievementPopup.activeSelf)
        {
            mUIAchievementPopup.DisplayBuffFinishTip(mBuffList[0]);
            mAchievementTimer.Do();
            mBuffList.RemoveAt(0);
        }

        if (mAchievementPopup.activeSelf && mAchievementTimer.Ready())
        {
            mAchievementPopup.SetActive(false);
        }
    }


    #region Compass
    public void ModifyCompass()
    {
        // The time limit is checked first, so an expired compass hides even if its trigger also
        // fired. A stop time of -1 marks the compass as idle.
        if (Time.time > mStopShowCompassTime)
        {
            mCompass.SetActive(false);
            isShowCompass = false;
            mStopShowCompassTime = -1f;
        }
        else if (mNextSpawnTrigger != null && mNextSpawnTrigger.check())
        {
            DisableCompass(false);
        }
        else
        {
            // Flattens the direction to the target onto the ground plane, converts it to camera
            // space, and points the compass along it with the stored up axis.
            Vector3 localDirection = nextDirection - LocalPlayer.GetInstance().GetTransform().position;
            localDirection.y = 0f;
            localDirection = Camera.main.transform.InverseTransformDirection(localDirection);
            mCompass.transform.LookAt(mCompass.transform.position + localDirection, mComparssInitUp);
        }
    }

    public void AwakeCompass(ESpawnTriggerGetIn nextSpawner)
    {
        // The position overload clears mNextSpawnTrigger, so the trigger has to be set after it,
        // as here. The default 10-second duration applies.
        AwakeCompass(nextSpawner.gameObject.transform.position);
        mNextSpawnTrigger = nextSpawner;
    }

    public void AwakeCompass(Vector3 destination, float duration = 10f)
    {
        mCompass.SetActive(true);
        isShowCompass = true;
        mStopShowCompassTime = Time.time + duration;
        nextDirection = destination;
        mNextSpawnTrigger = null;
    }

    /// <summary>
    /// Passing true shows the compass; neither value changes the stop time.
    /// </summary>
    public void DisableCompass(bool bEnable)
    {
        mCompass.SetActive(bEnable);
        isShowCompass = bEnable;
    }

    protected GameObject mCompass;
    protected Vector3 mComparssInitUp;
    private bool isShowCompass = false;
    private float mStopShowCompassTime = -1f;
    private Vector3 nextDirection;
    private ESpawnTriggerGetIn mNextSpawnTrigger = null;
    #endregion



    public void SetPlayerDangerous(bool isDangerous, int index)
    {
        // An index outside 0 to 2 is ignored without any message.
        if (index >= 0 && index <= 2)
        {
            if (isDangerous)
            {
                mDangerousHints[index].Play();
            }
            else
            {
                mDangerousHints[index].Stop();
            }
        }
    }

    /// <summary>
    /// Leaves the running battle and picks a menu page. Single play saves the game and opens the
    /// single-player page. Internet play disconnects and goes to the start page when bOnlineQuit is
    /// set or when not in multiplayer; otherwise it leaves the room and opens the multiplayer page.
    /// A nextPage other than PageStart overrides the choice.
    /// </summary>
    public void JumpToMultiScene(bool bOnlineQuit=false, PageMessage nextPage = PageMessage.PageStart)
    {
        if (null != UIMultiplayerPanel.sInstance)
        {
            UIMultiplayerPanel.sInstance.Disable();
        }



        GameWorld.GetInstance().ExitRunningBattle();
        PageMessage gotoPage = PageMessage.PageStart;
        if (GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.Single)
        {
            SaveManager.GetInstance().SaveGame();
            gotoPage = PageMessage.PageMulti_SinglePlayerMode;
        }
        else if (GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.MultiPlayer_Internet)
        {
            if(bOnlineQuit)
            {
                TimeManager.GetInstance().SynStop();
                GameApp.GetInstance().CloseConnectionGameServer();
                gotoPage = PageMessage.PageStart;
            }
            else if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                GameWorld.GetInstance().LeaveCurrentRoom();
                gotoPage = PageMessage.PageMulti_MultiPlayerMode;
            }
            else
            {
                TimeManager.GetInstance().SynStop();
                GameApp.GetInstance().CloseConnectionGameServer();
                gotoPage = PageMessage.PageStart;
            }
        }

		// resume
		GameWorld.GetInstance().CleanBattle();
        GameStateController.sGetInstance().SwitchState(GameStateController.EGameState.State_MultipleScene);

        // DO NOT delete this funciton, JumpToMultiScene from remote
        if (nextPage != PageMessage.PageStart)
        {
            gotoPage = nextPage;
        }

        GameStateController.sGetInstance().NextSwitchPage = gotoPage;
    }

    public Vector3 GetScreen2DPos(Vector3 worldPos)
    {
        // Moves the origin to the screen centre, raises the point by 60 pixels, then scales it to
        // HUD units. On an 800x480 screen with Ratio 0.5, the point (400, 240) becomes (0, 30, 0).
        Vector3 screenPos = TopviewCamera.GetInstance().GetScreenPos(worldPos);

        // calculate 2D display position
        screenPos.x -= HalfWidth;
        screenPos.y -= HalfHeight - 60f;
        screenPos *= Ratio;
        screenPos.z = 0f;

        return screenPos;
    }

    public void BuyMithril()
    {
        // Shows the IAP object created in Init.
        mZombieIAP.Show();
    }

    private UIDangerous[] mDangerousHints = new UIDangerous[3];

    //Achievement
    private Timer mAchievementTimer = new Timer();
    private GameObject mAchievementPopup = null;
    private UIAchievementPopup mUIAchievementPopup;
    private List<EAchievermentType> mToPopupAchievementList = new List<EAchievermentType>();

    private List<int> mRewardWaveList = new List<int>();

    //GUI
    public InGameHUD mInGameHUD;
    //Buff
    private List<EBuffDrugType> mBuffList = new List<EBuffDrugType>();
    //IAP
    private ZombieIAP mZombieIAP;
    /// <summary>
    /// Language setting
    /// </summary>
    private string GetAtlasPath(SystemLanguage mSystemLanguage)
    {
        // Chinese gets the CN atlas; every other language uses the EN one.
        switch (mSystemLanguage)
        {
            case SystemLanguage.Chinese:
                return "UI/HUDATLAS_CN";
            default:
                return "UI/HUDATLAS_EN";
        }
    }
}
