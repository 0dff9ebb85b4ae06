/*
 * Runs the loading scene between two levels. LoadLevel stores the target name in a static and
 * switches to the Loading scene. This component then shows a randomly chosen walking creature and
 * animated dots, and swaps the UI atlas textures after half a second. After one second it starts
 * loading the target, either from an asset bundle through a coroutine or with Unity's async scene
 * load. The bundle is kept in a static so that the next loading screen's Start can unload it.
 */
using UnityEngine;
using System.Collections;

public class UILoadingScreen : MonoBehaviour {

	public GameObject	m_loadingLabel;
	
	public GameObject	m_RandomAssistantPos;
	
	/// <summary>
	/// Set by LoadLevel before the Loading scene starts; it must not be null when Update calls
	/// StartsWith on it.
	/// </summary>
	private static string	sLevelName;
	
	Timer timer = new Timer();
	private UILabel	mLabel;
	private int		count;
	private AsyncOperation asyncOperation;
	
	private float	mStartTime;
	public bool		mIsTextureChanged;
                     
	private string LoadingText = "Loading";

    /// <summary>
    /// Set only while a loading screen object exists, which is what IsShowing reports.
    /// </summary>
    private static UILoadingScreen sIntance = null;

	
	GameObject	mGameObject;

    /// <summary>
    /// Holds the bundle from the last bundle-based load across the scene change, until the next
    /// loading screen's Start releases it.
    /// </summary>
    static AssetBundle levelAssetBundle;
	void Awake ()
    {
        sIntance = this;

		mLabel = m_loadingLabel.GetComponent<UILabel>();
        
        count = 0;
		timer.SetTimer(0.2f, true);
		
		ECreatureType[] mTestCreatures ={ECreatureType.SOLDIER_ZOMBIE,
                            ECreatureType.SLAYER_ZOMBIE,
                            ECreatureType.ZEALOT_ZOMBIE,
                            ECreatureType.ARCHER_ZOMBIE,
                            ECreatureType.RIFLEMAN_ZOMBIE,
                            ECreatureType.POISONSAC_ZOMBIE,
                            ECreatureType.FIREMAGE_ZOMBIE,
                            ECreatureType.PRIEST_ZOMBIE,
                            ECreatureType.LICH_ZOMBIE,
			};
		// Random.Range with int bounds excludes the maximum, so any of the nine entries can be
		// picked.
		int randomType = Random.Range(0, mTestCreatures.Length);
		ECreatureType type = mTestCreatures[randomType];
		EqType weapon = GameWorld.GetWeaponType(type);
		
		mGameObject = UIPageController.LoadPrefabInMenu(type, -1, false, m_RandomAssistantPos.transform,weapon, EqType.NONE, true);
		mGameObject.transform.localRotation = Quaternion.identity;
		mGameObject.GetComponent<Animator>().SetInteger("AnimState", 1); // Move

		// 临时方案
		asyncOperation = null;

		LocalizedLabel localizable = mLabel.GetComponent<LocalizedLabel>() as LocalizedLabel;
		if( null != localizable)
		{
			LoadingText = LocalizationManager.GetInstance().GetString(localizable.LocalizeID);
		}

	}
	
	void Start () {


		mStartTime = Time.time;
		mIsTextureChanged = false;

        // Unload(true) also destroys the objects loaded from that bundle, and unused assets are
        // freed after it.
        if (levelAssetBundle != null)
        {
            levelAssetBundle.Unload(true);
            levelAssetBundle = null;
            Resources.UnloadUnusedAssets();
        }

    }
	
	void Update () {
		// 从IDLE进入移动状态
		if (mGameObject.GetComponent<Animator>().IsInTransition(0)) 
		{
			mGameObject.GetComponent<Animator>().SetInteger("AnimState", -1); // Stop Move
		}

		// Runs once, after half a second.
		if(!mIsTextureChanged && Time.time - mStartTime > 0.5f  )
        {
			// Going to MultiScenes frees the HUD atlas texture and loads the menu atlas texture;
			// any other target does the reverse. In both cases the current language chooses
			// between the Chinese and the default texture.
			if(sLevelName == "MultiScenes")
			{
				if(GameWorld.GetInstance().HUDAtlas != null)
				{
					Resources.UnloadAsset( GameWorld.GetInstance().HUDAtlas.spriteMaterial.mainTexture);
				}

				if(GameWorld.GetInstance().MenuAtlas != null)
				{
					if(LocalizationManager.GetInstance().currentLanguage == SystemLanguage.Chinese )
					{
						GameWorld.GetInstance().MenuAtlas.spriteMaterial.mainTexture = Resources.Load("UI/share_CN",typeof(Texture2D)) as Texture2D;
					}
					else
					{
						GameWorld.GetInstance().MenuAtlas.spriteMaterial.mainTexture = Resources.Load("UI/share",typeof(Texture2D)) as Texture2D;
					}
				}
			}
			else
			{

				if(GameWorld.GetInstance().HUDAtlas != null)
				{
					if(LocalizationManager.GetInstance().currentLanguage == SystemLanguage.Chinese )
					{
						GameWorld.GetInstance().HUDAtlas.spriteMaterial.mainTexture = Resources.Load("UI/HUD_CN",typeof(Texture2D)) as Texture2D;
					}
					else
					{
						GameWorld.GetInstance().HUDAtlas.spriteMaterial.mainTexture = Resources.Load("UI/HUD",typeof(Texture2D)) as Texture2D;
					}
				}

				if(GameWorld.GetInstance().MenuAtlas != null)
				{
					Resources.UnloadAsset( GameWorld.GetInstance().MenuAtlas.spriteMaterial.mainTexture);
				}
			}

			Resources.UnloadUnusedAssets();
			mIsTextureChanged = true;
		}
		
		// asyncOperation also serves as a started flag, because LoadGameLevel sets it at once, so
		// the load begins only once.
		if(Time.time - mStartTime > 1.0f && asyncOperation == null )
        {

            string[] level = new string[] { "Level_Suvival", "Multiplayer_mp01", "Level1-4", "Level1-5", "Level1-6", "Level1-7" };
            bool isInTeach = false;
            foreach (var one in level)
            {
                // Any name starting with one of the listed prefixes loads from the lv1 bundle; for
                // example, Level1-5b matches Level1-5.
                if (sLevelName.StartsWith(one))
                {
                    isInTeach = true;
                    break;
                }
            }
            if (isInTeach)
            {
                Debug.Log("load level " + sLevelName);
                StartCoroutine(LoadGameLevel(SeparateLevel.lv1, sLevelName));
            }
            else if (sLevelName.StartsWith("Level") && GameLevel.Chapter >= 1)
            {
                // Other names starting with Level use the bundle for the current chapter minus
                // one, so chapter 3 gives SeparateLevel value 2.
                Debug.Log("load level " + sLevelName);
                StartCoroutine(LoadGameLevel((SeparateLevel)(GameLevel.Chapter - 1), sLevelName));
            }
            else
            {
                // Any other name loads as a built-in scene through Unity's async load.
                asyncOperation = Application.LoadLevelAsync(sLevelName);
            }
        }

		if (timer.Ready())
        {
			timer.Do();
			// count cycles from 0 to 5, so the label shows one to six dots, adding one each tick,
			// then starts over.
			count = (count + 1) % 6;
			string str = string.Empty;
			for(int i=0; i<=count; ++i)
			{
				str += ".";
			}
			mLabel.text = LoadingText + str;
		}
	}
	
	
	/// <summary>
	/// Entry point for scene changes: the Loading scene's instance of this component loads the
	/// target later.
	/// </summary>
	public static void LoadLevel(string name)
    {
		sLevelName = name;
		Debug.Log("Loading scene, then level " + name);
		
		Application.LoadLevel("Loading");
	}
	
	void OnDestroy()
	{
        sIntance = null;

		
	}
	/// <summary>
	/// 返回是否正在显示。可以用来检测是否在切换
	/// </summary>
	/// <returns></returns>
	public static bool IsShowing()
	{
        if (sIntance != null)
            return true;
        else
            return false;
	}
	
    IEnumerator LoadGameLevel(SeparateLevel lv, string levelname)
    {
        // Set before the download starts so that Update does not start a second load while it
        // runs.
        asyncOperation = new AsyncOperation();
        
        string strPath = SceneConfig.GetWWWLevelName(lv, levelname);
		WWW www = new WWW(strPath);
		www.threadPriority = Global.Priority;
		yield return www;
        // Keeping the bundle loaded lets Application.LoadLevel find its scene by name.
        levelAssetBundle = www.assetBundle;
        Application.LoadLevel(levelname);
    }
}
