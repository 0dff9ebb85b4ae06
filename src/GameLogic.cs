/*
 * Drives gameplay from the persistent GameLogic object that GameLauncher creates. Awake caches the
 * shared managers and the state controller, and each Unity update phase is forwarded to
 * GameStateController. Begin switches the controller to its battle state. BattleStart, the Battle*
 * update methods and BattleEnd fan out to the camera, world, scene, spawner and HUD in a fixed
 * order. The static isPause flag is set by Restart and cleared by DoRestart and BattleStart; while
 * it is set, the scene, spawner and camera stop advancing but the world and HUD keep updating.
 */
using System.Timers;
using UnityEngine;


/// <summary>
/// The logic of this zombie killer game.
/// Cooperate with <see cref="GameWorld"/>, <see cref="GameScene"/>, <see cref="HUDManager"/>
/// and <see cref="GameState"/>
/// </summary>
public class GameLogic : MonoBehaviour
{
    public static GameLogic ME = null;
    public static bool isPause = false;

    private GameWorld mGameWorld;
    private GameScene mGameScene;
    private TopviewCamera mCamera;
    private EnemySpawnManager mEnemySpawnManager;
    private LootManager mLootManager;
    private HUDManager mHUDManager;
    private InGameTimerManager mInGameTimerManager;
    private GameStateController mController;
    private Achievement mAchievement;
    private TutorialManager mTutorial;

    /// <summary>
    /// 单件，全局唯一GameLogic引用方法。
    /// </summary>
    /// <returns>返回单件</returns>
    public static GameLogic GetInstance()
    {
        return ME;
    }

    /// <summary>
    /// 初始化。
    /// </summary>
    public void Init()
    {
        // ME is assigned before any manager is initialised, so it is already set if one of them
        // calls GetInstance. Before Awake it is null.
        ME = this;

        ObjectPool.sGetInstance().Init();

        VFXManager.GetInstance().Init();

        mEnemySpawnManager = EnemySpawnManager.GetInstance();
        mGameWorld = GameWorld.GetInstance();
        mGameScene = GameScene.GetInstance();
        mCamera = TopviewCamera.GetInstance();
        mHUDManager = HUDManager.GetInstance();
        // sInit receives this instance first; sGetInstance is read only afterwards.
        GameStateController.sInit(this);
        mController = GameStateController.sGetInstance();

        mLootManager = LootManager.GetInstance();
        mLootManager.Init();

        mInGameTimerManager = InGameTimerManager.sGetInstance();
        mInGameTimerManager.Init();

        mAchievement = Achievement.GetInstance();

        mTutorial = TutorialManager.GetInstance();
    }

    void Awake()
    {
        Init();
    }

	// Use this for initialization
	void Start () 
    {
	}

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // mController is set in Init, which Awake calls, so these calls depend on Awake having run
        // before the first Update.
        mController.Update();
		mInGameTimerManager.Update();
        mAchievement.Update();
        mTutorial.Update();
        VFXManager.GetInstance().Update();
    }

    void FixedUpdate()
    {
        mController.FixedUpdate();
    }

    void LateUpdate()
    {
        mController.LateUpdate();
    }
	
	/********************
	 * INTERACT
	 *******************/
	
    /// <summary>
    /// 当开始游戏操作时被调用。
    /// </summary>
    public void Begin()
    {
        mController.SwitchState(GameStateController.EGameState.State_Battle);
    }

	/// <summary>
	/// 当重玩时被调用。
	/// </summary>
	public void Restart()
	{
        // Only pauses and shows the confirmation. The scene and world are reset later, in
        // DoRestart.
        isPause = true;
        InGameHUD.GetInstance().RestartPopup.StartFadeOut();
        mHUDManager.Restart();
	}
    /// <summary>
    /// when click yes in restart popup
    /// </summary>
    public void DoRestart()
    {
        isPause = false;
        mGameScene.Restart();
        mGameWorld.Restart();
    }
	
	
	/// <summary>
	/// 当战斗开始按键被按下时被调用。
	/// </summary>
	public void BattleStart()
	{
        mCamera.Begin();
        mGameWorld.Begin();
        mGameScene.Begin();
        mHUDManager.Begin();
        // The spawner is initialised after the camera, world, scene and HUD have begun, and
        // isPause is cleared only after all of them.
        mEnemySpawnManager.Init();

        isPause = false;
        AudioManager.GetInstance().PlayBattleMusic();
        ChainManager.GetInstance().Restart();
	}
    

    
	/// <summary>
	/// Update the logic in battle phase.
	/// </summary>
	public void BattleUpdate()
	{
        mGameWorld.Update();
        // While paused, the world and HUD still update, but the scene runs PauseUpdate and the
        // spawner stops.
        if (!isPause)
        {
            mGameScene.Update();
            mEnemySpawnManager.Update();
        }
        else
        {
            mGameScene.PauseUpdate();
        }
        mHUDManager.Update();
        
        
    }

    public void BattleFixedUpdate() 
    {
        // While paused, the physics-step and late updates are skipped entirely, including the
        // camera update.
        if (!isPause)
        {
            mGameWorld.FixedUpdate();
            mGameScene.FixedUpdate();
        }
    }

    public void BattleLateUpdate()
    {
        if (!isPause)
        {
            mGameWorld.LateUpdate();
            mGameScene.LateUpdate();
            mCamera.Update();
        }
    }
    
	/// <summary>
	/// Ends the battle.
	/// </summary>
	public void BattleEnd()
	{
        mCamera.End();
        mGameWorld.End();
        mGameScene.End();
        mEnemySpawnManager.End();
        mHUDManager.End();
    }
}
