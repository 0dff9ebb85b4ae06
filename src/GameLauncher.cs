/*
 * Boots the game once per process from a launcher object that survives scene loads: Awake runs
 * StartGame, then attaches UnlockLevelIAP and StreamingManager and publishes the launcher as
 * sInstance. StartGame sets the language and menu atlas and initialises the singletons in a fixed
 * order. It then loads the save or builds a first-time profile, configures the timer, and finds or
 * instantiates each persistent helper object by name. The static isInit flag makes a later
 * launcher stop right after the atlas step. Coroutines fetch ad settings, app status and a
 * verification length over HTTP, and the DailyReward and ActiveCode regions turn server replies
 * into UI state and economy changes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Globalization;



/// <summary>
/// game launcher.
/// </summary>
public class GameLauncher : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives any one launcher. It is set only at the very end of StartGame, so
	/// every later launcher returns right after LoadAtlas.
	/// </summary>
	static bool isInit = false;
	/// <summary>
	/// Holds the live copy made from the Game/GameMain prefab. It is assigned only when no object
	/// named GameMain was found.
	/// </summary>
	static UnityEngine.GameObject g_GameMain = null;

    /// <summary>
    /// Assigned at the end of Awake, after StartGame has run, so code reached during StartGame
    /// cannot rely on it pointing at this launcher.
    /// </summary>
    public static GameLauncher sInstance;

	public SystemLanguage DebugLanguage = SystemLanguage.Unknown;
	
	/// <summary>
	/// Assigned by GetAtlasPath: zh-CN for Chinese and en-US for any other language. It stays null
	/// until LoadAtlas has run.
	/// </summary>
	public static CultureInfo ZombieCultureInfo;
    
    private bool alreadyRewarded = false;

	void Awake()
	{	
		// This object will be destroied when changing level.
		// So while create some but want created object remain, see
		// http://www.unifycommunity.com/wiki/index.php?title=DontDestroyOnLoad
		DontDestroyOnLoad(this.gameObject);
		
		// StartGame runs before the two components below are added and before sInstance is
		// assigned.
		StartGame();
		
		// These components are added to every launcher, including one that StartGame turned away
		// as a duplicate.
		this.gameObject.AddComponent(typeof(UnlockLevelIAP));
		this.gameObject.AddComponent(typeof(StreamingManager));
		
		sInstance = this;
	}

    void OnDestroy()
    {
        sInstance = null;
    }
	// Use this for initialization
	void Start()
	{
        // Runs after Awake, so by now the save has been loaded or a first-time profile has been
        // created.
        GameApp.GetInstance().GetGlobalState().GameFirstPlay();
    }
	
	// Update is called once per frame
	void Update()
	{
        // In Unity the Android back button arrives as Escape, so pressing back opens the quit
        // confirmation.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIAndroidQuitMsgBox.ShowQuitConfirmMsg();
        }
	}
	
	void StartGame()
	{
		// The language is forced to Chinese just before the atlas is chosen, so LoadAtlas picks
		// the Chinese reference atlas and the zh-CN culture.
		LocalizationManager.GetInstance().currentLanguage = SystemLanguage.Chinese;
		LoadAtlas();
		
		// The atlas step above comes before this check, so a duplicate launcher still reloads the
		// atlas and culture before it returns.
		if (isInit)
		{
			Debug.LogWarning("Duplicate GameLauncher in the scene.");
			return;
		}
		Debug.LogWarning("Start GameLauncher.");
		
		// PreInit
		SaveManager.sInit();
		// SaveManager and GameApp are initialised first, then the world, HUD and scene singletons,
		// all before LoadGame reads the save below.
		GameApp.GetInstance().Init();
		
		GameWorld.GetInstance().Init();
		HUDManager.GetInstance().Init();
		GameScene.GetInstance().Init();
		
		// A new UUID is fetched only when GameApp has none yet, so an existing value is kept.
		if (string.IsNullOrEmpty(GameApp.GetInstance().UUID))
		{
			GameApp.GetInstance().UUID = FlurryScript.GetCFUUID();
		}
		Debug.Log("UDID = " + GameApp.GetInstance().UUID);
		// When no save is found, the world builds a first-time profile instead of applying loaded
		// data.
		bool isLoaded = SaveManager.GetInstance().LoadGame();
		Debug.Log(isLoaded ? "Save loaded" : "No save: first-time profile");
		if (isLoaded)
		{
			GameWorld.GetInstance().UseGameData();
		}
		else
		{
			GameWorld.GetInstance().FirstTimeGameLoad();
		}
			
		// Start the timer
		TimeManager.GetInstance().Init();
		// Run without limit
		TimeManager.GetInstance().setMaxLoopTimes(-1);
		// For every 3 seconds
		TimeManager.GetInstance().setPeriod(3f);
		// Each persistent helper below is first looked up by name and is created only when
		// missing, so returning to this scene does not make a second copy. Adding GameLogic runs
		// its Awake, which initialises the gameplay managers.
		GameObject gameLogicObj = GameObject.Find("GameLogic");
		if (gameLogicObj == null)
		{
			gameLogicObj = new GameObject("GameLogic");
			DontDestroyOnLoad(gameLogicObj);
			gameLogicObj.AddComponent<GameLogic>();
		}
		
		// Instantiate game ui script
		GameObject gameMain = GameObject.Find("GameMain");
		if (gameMain == null)
		{
			// The prefab is loaded into gameMain, but the live copy is the instance in g_GameMain,
			// which gets MainScript.Init before it is made persistent.
			gameMain = Resources.Load("Game/GameMain") as GameObject;
			g_GameMain = Instantiate(gameMain) as GameObject;
			MainScript ms = g_GameMain.GetComponent<MainScript>();
			ms.Init();
			DontDestroyOnLoad(g_GameMain);
		}
		
		GameObject netUI = GameObject.Find("Loading/LoadingNetUI");
		if (netUI == null)
		{
		
			GameObject net = Resources.Load("Loading/LoadingNetUI") as GameObject;
			netUI = Instantiate(net) as GameObject;
			netUI.name = "NetUI";
			DontDestroyOnLoad(netUI);
		}
		// Adding audio management
		GameObject gameAudioObj = GameObject.Find("GameAudio");
		if (gameAudioObj == null)
		{
			gameAudioObj = new GameObject("GameAudio");
			DontDestroyOnLoad(gameAudioObj);
			gameAudioObj.AddComponent<AudioManager>();
		}
		// IsPC is true only for the Windows player and the Windows and macOS editors. The
		// MithrilRewards object is therefore set up on every other platform, including the macOS
		// standalone player.
		if (!IsPC())
		{
		    GameObject mrewards = GameObject.Find("MithrilRewards");
		    if (mrewards == null)
		    {
                GameObject res = Resources.Load("IAP/MithrilRewards") as GameObject;
                mrewards = Instantiate(res) as GameObject;
                mrewards.name = "MithrilRewards";
		    }
		    // DontDestroyOnLoad is applied whether the object was found or created, unlike the
		    // GameLogic and GameMain branches.
		    DontDestroyOnLoad(mrewards);
			MithrilRewardsScript.InitUserData = true;
		}	
		
		GameObject icloudListener = GameObject.Find("iCloudEventListener");
		if (icloudListener == null)
		{
		    GameObject res = Resources.Load("iCloud/iCloudEventListener") as GameObject;
		    icloudListener = Instantiate(res) as GameObject;
		    icloudListener.name = "iCloudEventListener";
		}
		// Like MithrilRewards, the event listener is marked persistent in both cases, found or
		// created.
		DontDestroyOnLoad(icloudListener);
		
		// Create IAP
		IAPShop.GetInstance();
		
		// Init message box
		GameObject msgBox = GameObject.Find("MessageBox");
		if (msgBox == null)
		    msgBox = Instantiate(Resources.Load("UI/MessageBox", typeof(GameObject))) as GameObject;
		DontDestroyOnLoad(msgBox);

		GameObject androidMsgBox = GameObject.Find("AndroidMessageBox");
		// Unlike MessageBox, an AndroidMessageBox that already exists is not marked persistent
		// here; only a newly created one is.
		if (null == androidMsgBox)
        {
		    androidMsgBox = Instantiate(Resources.Load("UI/AndroidMessageBox", typeof(GameObject))) as GameObject;
		    androidMsgBox.name = "AndroidMessageBox";
		    DontDestroyOnLoad(androidMsgBox);
		}

		FlurryScript.CheckAdsMithrilRewards();

		SceneConfig.GetSceneConfig();

        GameObject downLoadContent = GameObject.Find("DownloadContent");
        // The download check starts only when this launcher creates the DownloadContent object. If
        // one already exists, no check is started here.
        if (null == downLoadContent)
        {
            downLoadContent = Instantiate(Resources.Load("MinoLor/DownloadContent", typeof(GameObject))) as GameObject;
            downLoadContent.name = "DownloadContent";
            DontDestroyOnLoad(downLoadContent);

            Debug.Log("StartCheckDownLoad");
            DownloadContent.sInstance.StartCheckDownLoad();
        }

        // Passing true sends a check request. The reply only sets the dialog state and the stored
        // date; it does not trigger the post-retrieve callback.
        StartDialyReward(true);

	    GlobalState gstate = GameApp.GetInstance().GetGlobalState();
	    // Both init flags are set last, so an exception earlier in StartGame leaves them false,
	    // and the next launcher would run the full setup again.
	    gstate.bInit = true;
		isInit = true;
		// Both coroutines run on this launcher, so they stop if its GameObject is destroyed.
		// DontDestroyOnLoad keeps them running across scene loads.
		StartCoroutine(SetAds());
		StartCoroutine(IAPChecker());
	}
	
	public static bool IsPC()
	{
		return Application.platform == RuntimePlatform.WindowsPlayer
			|| Application.platform == RuntimePlatform.WindowsEditor
				|| Application.platform == RuntimePlatform.OSXEditor;
	}
	
	/// <summary>
	/// 进入主页面时调用一次
	/// </summary>
	public void StartReward()
	{
	}
		
	IEnumerator GetReward()
	{
		yield return new WaitForSeconds(10.0f);
		
		GameApp.GetInstance().StartHttpRequestThread();
		
		if (GameApp.GetInstance().IsConnectedToInternet())
		{
		}
		
	}
	
    /// <summary>
    /// Makes two requests to the ads host, one after the other: the app status reply goes to
    /// DownLoadAdsStatus, and the advert control reply for three ad codes goes to DownLoadAdCode.
    /// Each request is polled every half second until done. Only an error-free, non-empty body is
    /// passed on, any parsing exception is only logged, and the request is disposed in finally. A
    /// failed first request does not stop the second one.
    /// </summary>
    IEnumerator SetAds()
    {
        WWW getAppStatusWWW = new WWW("http://" + ServerSettings.Get("AdsHost") + ":8088/AdvertServer/GetAppStatus?appcode=APP_CODE&v=" + GlobalState.version);
        while (!getAppStatusWWW.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }
        try
        {
            if (getAppStatusWWW != null && getAppStatusWWW.error == null && getAppStatusWWW.bytes != null && getAppStatusWWW.bytes.Length > 0)
            {
                byte[] appStatusBytes = getAppStatusWWW.bytes;
                BytesBuffer bb = new BytesBuffer(appStatusBytes);
                    AdsManager.GetInstance().DownLoadAdsStatus(bb);
            }

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            if (getAppStatusWWW != null)
            {
                getAppStatusWWW.Dispose();
                getAppStatusWWW = null;
            }
        }
        // The same variable is reused for the second request, after finally has disposed the first
        // request and set the variable to null.
        getAppStatusWWW = new WWW("http://" + ServerSettings.Get("AdsHost") + ":8088/AdvertServer/GetAdvertControl?appcode=APP_CODE&v=" + GlobalState.version + "&adcodes=ad001,ad002,ad003");
        Debug.Log("GlobalState.version : " + GlobalState.version);
        while (!getAppStatusWWW.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }
        try
        {
            if (getAppStatusWWW != null && getAppStatusWWW.error == null && getAppStatusWWW.bytes != null && getAppStatusWWW.bytes.Length > 0)
            {
                byte[] appStatusBytes = getAppStatusWWW.bytes;
                BytesBuffer bb = new BytesBuffer(appStatusBytes);
                AdsManager.GetInstance().DownLoadAdCode(bb);
            }

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            if (getAppStatusWWW != null)
            {
                getAppStatusWWW.Dispose();
                getAppStatusWWW = null;
            }
        }
        
    }
	
    /// <summary>
    /// Unlike SetAds, this status request sends no version parameter and parses the reply itself: a
    /// short error code, then, only when it is 0, a status byte stored in GameApp.AppStatus. A
    /// second request then reads a plain-text integer into GameApp.Base64MinLength.
    /// </summary>
    IEnumerator IAPChecker()
    {
        WWW getAppStatusWWW = new WWW("http://" + ServerSettings.Get("AdsHost") + ":8088/AdvertServer/GetAppStatus?appcode=APP_CODE");
        while (!getAppStatusWWW.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }
        try
        {
            if (getAppStatusWWW != null && getAppStatusWWW.error == null && getAppStatusWWW.bytes != null && getAppStatusWWW.bytes.Length > 0)
            {
                byte[] appStatusBytes = getAppStatusWWW.bytes;
                BytesBuffer bb = new BytesBuffer(appStatusBytes);
                // Any non-zero error code leaves AppStatus unchanged.
                short errorCode = bb.ReadShort();
                if (errorCode == 0)
                {
                    byte status = bb.ReadByte();
                    GameApp.GetInstance().AppStatus = status;
                    Debug.Log("appstatus:" + status);
                }

            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            if (getAppStatusWWW != null)
            {
                getAppStatusWWW.Dispose();
                getAppStatusWWW = null;
            }
        }
		
        WWW getBase64MinLengthWWW = new WWW("http://" + ServerSettings.Get("ReceiptCheckHost") + ":7671/IapStatServer/GetVerifyLen?appcode=APP_CODE");
        while (!getBase64MinLengthWWW.isDone)
        {
            yield return new WaitForSeconds(0.5f);
        }
        try
        {
            if (getBase64MinLengthWWW != null && getBase64MinLengthWWW.error == null && getBase64MinLengthWWW.bytes != null  && getBase64MinLengthWWW.bytes.Length > 0)
            {
                // A body that is not a plain integer makes int.Parse throw. The catch only logs
                // it, so Base64MinLength keeps its previous value.
                int base64MinLength = int.Parse(getBase64MinLengthWWW.text);
				GameApp.GetInstance().Base64MinLength = base64MinLength;
                Debug.Log("Base64MinLength:" + base64MinLength);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            if (getBase64MinLengthWWW != null)
            {
                getBase64MinLengthWWW.Dispose();
                getBase64MinLengthWWW = null;
            }
        }
        
    }
    

	/// <summary>
	/// Loads the UI/Atlas prefab as GameWorld's MenuAtlas and points its replacement at the
	/// reference atlas for the current language. When the replacement changes, the old
	/// replacement's texture is unloaded first, and UnloadUnusedAssets then frees any asset no
	/// longer referenced.
	/// </summary>
	void LoadAtlas()
	{
		GameObject go = Resources.Load("UI/Atlas") as GameObject;
		if (go)
		{
			GameWorld.GetInstance().MenuAtlas = go.GetComponent<UIAtlas>();
		}
		// GetAtlasPath also sets ZombieCultureInfo, so the culture is refreshed every time the
		// atlas is loaded.
		GameObject goReplacement = Resources.Load(GetAtlasPath(LocalizationManager.GetInstance().currentLanguage)) as GameObject;
		if (go.GetComponent<UIAtlas>().replacement != goReplacement.GetComponent<UIAtlas>())
		{
			Resources.UnloadAsset(go.GetComponent<UIAtlas>().replacement.spriteMaterial.mainTexture);
	
			if (goReplacement && GameWorld.GetInstance().MenuAtlas)
			{
				GameWorld.GetInstance().MenuAtlas.replacement = goReplacement.GetComponent<UIAtlas>();
			}
			goReplacement = null;
		}
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Any language other than Chinese, including Unknown, gets the English reference atlas and the
	/// en-US culture.
	/// </summary>
	string GetAtlasPath(SystemLanguage mSystemLanguage)
	{
		switch (mSystemLanguage)
		{
			case SystemLanguage.Chinese:
				ZombieCultureInfo = new CultureInfo("zh-CN");
				return "UI/Atlas_CNRef";
			default:
				ZombieCultureInfo = new CultureInfo("en-US");
				return "UI/Atlas_ENRef";
		}
	}
    #region DailyReward
    public static bool RewardShowed = false;



    /// <summary>
    /// isCheck set to true asks the server to check the reward; false asks it to hand the reward
    /// out.
    /// </summary>
    public void StartDialyReward(bool isCheck)
    {
        StartCoroutine(CheckDialyReward(isCheck));
    }

    /// <summary>
    /// Builds the request from SceneConfig.DailyRewardUrl with the UUID, the mode and the
    /// new-reward flag, then parses a colon-separated reply into UIDailyReward's static fields. For
    /// example, "ok:30:3:star" sets mithirl to 30 and hasAssistReward to true, and in check mode
    /// sets date to 3. Any reply other than ok or none, or a failed request, changes nothing.
    /// </summary>
    IEnumerator CheckDialyReward(bool isCheck)
    {
        string url = SceneConfig.DailyRewardUrl;
        string uuid_ = FlurryScript.GetCFUUID();
        string password = "PASSWORD";
        string check = isCheck ? "check" : "retrive";
        bool isNew = GameApp.GetInstance().GetGlobalState().bIsNewReward;
        string newOne = isNew ? "1" : "0";
        url += "?uuid=" + uuid_ + "&password=" + password + "&check=" + check + "&isnew=" + newOne;
        Debug.Log("CheckDialyReward " + url);

        WWW www = new WWW(url);
        // Yielding the WWW object suspends the coroutine until the request has finished.
        yield return www;

        if (www.error == null && www.bytes != null && www.bytes.Length > 0)
        {
            string result = www.text;
            Debug.Log("CheckDialyReward " + result);
            if (result.StartsWith("ok:"))
            {
                string[] strs = result.Split(new char[] { ':' });
                int mithirl = int.Parse(strs[1]);
                int date = int.Parse(strs[2]);
                bool hasStar = false;
                // The fourth field is optional; without it, hasStar stays false.
                if (strs.Length >= 4)
                {
                    hasStar = strs[3].Equals("star");
                }
                //show
                UIDailyReward.ShouldShow = true;
                UIDailyReward.mithirl = mithirl;
                UIDailyReward.hasAssistReward = hasStar;

                // The new-reward flag is cleared after the first ok or none reply, so later
                // requests send isnew=0.
                if (GameApp.GetInstance().GetGlobalState().bIsNewReward)
                {
                    GameApp.GetInstance().GetGlobalState().bIsNewReward = false;
                }
                // Only a check reply updates the shown date. A retrieve reply instead notifies the
                // open dialog, if there is one, through OnPostRetrive.
                if (isCheck)
                {
                    UIDailyReward.date = date;
                }
                else
                {
                    if (UIDailyReward.sInstance != null)
                    {
                        UIDailyReward.sInstance.OnPostRetrive(hasStar);
                    }
                }
            }
            else if (result.StartsWith("none:"))
            {
                string[] strs = result.Split(new char[] { ':' });
                int date = int.Parse(strs[1]);
                UIDailyReward.ShouldShow = true;
                // The none reply's day is stored minus one, so "none:7" gives date 6, mithirl 0,
                // and IsShutDown true because the day is 7.
                UIDailyReward.date = (date - 1);
                UIDailyReward.mithirl = 0;
                UIDailyReward.hasAssistReward = false;
                UIDailyReward.IsShutDown = 7 == date;
                if (GameApp.GetInstance().GetGlobalState().bIsNewReward)
                {
                    GameApp.GetInstance().GetGlobalState().bIsNewReward = false;
                }
            }
        }
    }
    #endregion

    #region ActiveCode
    
    public void StartGetActiveCodeReward(string code)
    {
        StartCoroutine(GetActiveCodeReward(code));
    }

    /// <summary>
    /// Builds the reward summary: the first entry is prefixed with the MSG_AC_RE_GET text, and
    /// later entries are appended after a comma. For 100 gold and then 5 ore, the result is prefix
    /// + "100" + gold text + ", 5" + ore text.
    /// </summary>
    private string AddStr(string str, string msg)
    {
        if (str.Length == 0)
        {
            str = LocalizationManager.GetInstance().GetString("MSG_AC_RE_GET") + msg;
        }
        else
        {
            str = str + ", "
                  + msg;
        }
        return str;
    }
    /// <summary>
    /// Sends the code with the UUID to SceneConfig.ActiveCodeUrl. An ok reply is a
    /// semicolon-separated list of name:count pairs; for example, "ok:gold:100;ore:5" grants 100
    /// cash and 5 ore. Each grant goes to Economic and adds a localized entry to the summary, which
    /// is shown through UIActiveCode with status 0. A "none:" reply carries a numeric error code
    /// that is passed on with an empty summary.
    /// </summary>
    private IEnumerator GetActiveCodeReward(string code)
    {
        string url = SceneConfig.ActiveCodeUrl;
        string uuid_ = FlurryScript.GetCFUUID();

        url += "?uuid=" + uuid_ + "&code=" + code;

        WWW www = new WWW(url);
        yield return www;

        if (www.error == null && www.bytes != null && www.bytes.Length > 0)
        {
            string result = www.text;
            Debug.Log("Get ActiveCode Reward: " + result);
            
            if (result.StartsWith("ok:"))
            {
                Dictionary<string, int> allRewards = new Dictionary<string, int>();
                // Strips the three-character "ok:" prefix before splitting the rest into pairs.
                result = result.Substring(3, result.Length - 3);
                string[] items = result.Split(new char[] { ';' });
                
                foreach (string item in items)
                {
                    // Empty pieces, such as the one after a trailing semicolon, are skipped.
                    if (item != null && item.Length > 0)
                    {
                        string[] keyvalue = item.Split(new char[] { ':' });
                        // A piece that does not split into exactly two parts on its colon is
                        // ignored.
                        if (keyvalue != null && keyvalue.Length == 2)
                        {
                            string key = keyvalue[0];
                            int count = 0;
                            try
                            {
                                count = int.Parse(keyvalue[1]);
                            }
                            catch (Exception e)
                            {
                                Debug.Log(e);
                            }
                            // A count that fails to parse stays 0 and is dropped here, as is any
                            // negative count.
                            if (key != null && key.Length > 0 && count > 0)
                            {
                                // Dictionary.Add throws on a repeated key and nothing here catches
                                // it, so a reply that names the same item twice ends the coroutine
                                // before any reward is granted.
                                allRewards.Add(key, count);
                            }
                        }
                    }
                }
                string details = string.Empty;
                if (allRewards.Count > 0)
                {
                    foreach (string k in allRewards.Keys)
                    {
                        int count = allRewards[k];
                        Debug.Log("Active Code [" + k + "] count = " + count);
                        // Currency keys are checked first. Any other key is tried as an EqType
                        // name, then as a MedicinalType name.
                        if (k.Equals("mithirl"))
                        {
                            Economic.GetInstance().AddMithril(count);
                            details = AddStr(details, count + LocalizationManager.GetInstance().GetString("LOC_Mithril_ID"));
                        }
                        else if (k.Equals("gold"))
                        {
                            Economic.GetInstance().AddCash(count);
                            details = AddStr(details,  count + LocalizationManager.GetInstance().GetString("DROP_GOLD"));
                        }
                        else if (k.Equals("ore"))
                        {
                            Economic.GetInstance().AddOre(count);
                            details = AddStr(details,  count + LocalizationManager.GetInstance().GetString("DROP_ORE"));
                        }
                        else
                        {
                            try
                            {
                                // Enum.Parse throws for a name that is not an EqType member; the
                                // catch logs it and falls through to the MedicinalType attempt.
                                // Enum.Parse also accepts numeric strings, so IsDefined is checked
                                // as well.
                                EqType qT = (EqType)System.Enum.Parse(typeof(EqType), k);
                                if (System.Enum.IsDefined(typeof(EqType), qT) && qT != EqType.NONE)
                                {
                                    Economic.GetInstance().ChangeAccessoryNum(qT, count);
                                    if (GameWorld.IsAccessory(qT))
                                    {
                                        details = AddStr(details, count + LocalizationManager.GetInstance().GetString("ACCESSORIES_" + k + "_TITLE"));
                                    }
                                    else if (GameWorld.IsWeapon(qT))
                                    {
                                        details = AddStr(details,  count + LocalizationManager.GetInstance().GetString("WEAPON_" + k + "_TITLE"));
                                    }else if (GameWorld.IsHat(qT))
                                    {
                                        // Hat keys are upper-cased for the text lookup; accessory
                                        // and weapon keys are used as given.
                                        details = AddStr(details,  count + LocalizationManager.GetInstance().GetString("HAT_" + k.ToString().ToUpper() + "_TITLE"));
                                    }
                                    // Once a key matches an equipment type, continue skips the
                                    // MedicinalType attempt, even if none of the three categories
                                    // added text.
                                    continue;
                                }
                            }
                            catch (Exception e)
                            {
                                Debug.Log(e);
                            }
                            try
                            {
                                MedicinalType mt = (MedicinalType)System.Enum.Parse(typeof(MedicinalType), k);
                                if (System.Enum.IsDefined(typeof(MedicinalType), mt))
                                {
                                    Economic.GetInstance().ChangeMedicineNum(mt, count);
                                    details = AddStr(details, count + LocalizationManager.GetInstance().GetString("ITEM_" + k + "_TITLE"));
                                }
                            }
                            catch (Exception e)
                            {
                                Debug.Log(e);
                            }
                        }
                    }
                }
                // The summary can be empty when no pair was valid; the status is still 0.
                UIActiveCode.sInstance.SetStatus(0, details);
            }
            else if (result.StartsWith("none:"))
            {
                string[] ss = result.Split(new char[] { ':' });
                // A none reply with no code, or a code that is not an integer, sets no status.
                if (ss.Length >= 2 && ss[1].Length > 0)
                {
                    try
                    {
                        int errCode = int.Parse(ss[1]);
                        UIActiveCode.sInstance.SetStatus(errCode, string.Empty);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e);
                    }
                }
            }
        }
    }
    #endregion
}
