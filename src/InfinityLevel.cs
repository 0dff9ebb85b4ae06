using UnityEngine;

/// <summary>
/// Drives the survival arena: each wave takes its enemies, level and loot from SurvivalParameter;
/// after a wave the portal of the current sub-scene opens, and passing it moves the team to the
/// next sub-scene, where the next wave begins.
/// </summary>
public class InfinityLevel : MonoBehaviour
{
    public static InfinityLevel sInstance;

    public SurvivalParameter m_SurvivalParameter;
    public SurvivalSubScene[] m_SubScenes;

    public SurvivalData CurrentSurvivalData;
    private int mSubSceneIndex;
    private int mBestWave;
    private int mNormalLootCount;
    private int mEliteLootCount;

    void Awake()
    {
        sInstance = this;
        if (m_SurvivalParameter == null)
        {
            m_SurvivalParameter = GetComponent<SurvivalParameter>();
        }
        SurvivalParameter.sInstance = m_SurvivalParameter;
        EnemySpawnManager.GetInstance().SetSpecialLevel(this);
        mBestWave = GameApp.GetInstance().GetGlobalState().SurivivalWaveCount;
        CurrentSurvivalData = m_SurvivalParameter.GetSurivalDataByWave(GameWorld.GetInstance().SurvivalWaveCount + 1);
    }

    void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }

    public SurvivalSubScene CurrentSubScene
    {
        get { return m_SubScenes[mSubSceneIndex]; }
    }

    /// <summary>
    /// Starts the next wave (SurvivalWaveCount, one past the last cleared): takes its data and sets
    /// the enemy level, which rises by LoopWaveLevelIncrease for every wave from LoopStartWave on.
    /// </summary>
    public void BeginWave()
    {
        GameWorld world = GameWorld.GetInstance();
        int wave = world.SurvivalWaveCount;
        CurrentSurvivalData = m_SurvivalParameter.GetSurivalDataByWave(wave);

        float level = CurrentSurvivalData.Level + Mathf.Max(0, wave - m_SurvivalParameter.LoopStartWave + 1) * m_SurvivalParameter.LoopWaveLevelIncrease;
        world.LevelSetting.mEnemyLevel = Mathf.Clamp(level, 1, CreatureParameter.MAX_LEVEL);

        EnemySpawnScript.sEliteSpawned = 0;
        mNormalLootCount = 0;
        mEliteLootCount = 0;

        if (UISurvivalHUD.sInstance != null)
        {
            UISurvivalHUD.sInstance.StartWave(wave);
            UISurvivalHUD.sInstance.ShowWaveNum(wave);
            UISurvivalHUD.sInstance.SetTargetWave(wave);
        }
    }

    /// <summary>
    /// Fills the wave event waveID with the enemies of the current wave, each at a random spawn
    /// point of the current sub-scene, or at the next one that holds no other type.
    /// </summary>
    public void ModifyWaveInfo(string waveID)
    {
        WaveParam wave = EnemySpawnManager.GetInstance().GetEventParameter().Find(waveID) as WaveParam;
        if (wave == null)
        {
            return;
        }
        wave.m_WaveParam.Clear();
        GameObject[] points = CurrentSubScene.spawnPoints;
        foreach (EnemyData data in CurrentSurvivalData.EnemyDataList)
        {
            for (int i = 0; i < data.num; i++)
            {
                int start = Random.Range(0, points.Length);
                for (int p = 0; p < points.Length; p++)
                {
                    EnemySpawnPoint point = points[(start + p) % points.Length].GetComponent<EnemySpawnPoint>();
                    if (wave.AddEnemyInSuvival(SurvivalData.ConvertToCreatureType(data.type), point))
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The wave is cleared and counted: a first clear of a milestone wave adds its reward, and the
    /// portal to the next sub-scene opens while the event graph waits.
    /// </summary>
    public void WaveEnd()
    {
        int wave = GameWorld.GetInstance().SurvivalWaveCount;
        FirstWaveReward reward = m_SurvivalParameter.GetFirstTimeReward(wave, mBestWave);
        if (reward != null)
        {
            GameWorld.GetInstance().GetFirstRewards().Add(reward);
            HUDManager.GetInstance().PopupRewardWave(reward.WaveNumber);
        }
        mBestWave = Mathf.Max(mBestWave, wave);
        GameWorld.GetInstance().SurvivalWaveCount = wave + 1;

        if (UISurvivalHUD.sInstance != null)
        {
            UISurvivalHUD.sInstance.EndWave(wave);
        }

        EnemySpawnManager.GetInstance().Pause();
        GameObject entry = CurrentSubScene.levelEntry;
        entry.SetActive(true);
        NextLevelEntry nextLevelEntry = entry.GetComponent<NextLevelEntry>();
        if (nextLevelEntry != null)
        {
            nextLevelEntry.Show();
        }
    }

    /// <summary>
    /// Moves on to the next sub-scene (after the last, back to the first) and puts the team at its
    /// player start.
    /// </summary>
    public void SwitchSubScene()
    {
        mSubSceneIndex = (mSubSceneIndex + 1) % m_SubScenes.Length;
        LocalPlayer player = LocalPlayer.GetInstance();
        player.TeleportTo(CurrentSubScene.playerSpawnPoint.transform.position);
        player.ResetAssistantPosition();
    }

    /// <summary>
    /// The stars of the summon stone a killed enemy drops, or -1 for none: the wave's melee, range
    /// or priest rate decides, up to NormalEnemyLootMax stones a wave; an elite rolls its stars
    /// (1 and up) on EliteLoot, up to SuperEnemyLootMax stones a wave.
    /// </summary>
    public int GetZombieLootLevel(Creature enemy)
    {
        SurvivalData data = CurrentSurvivalData;
        if (enemy.IsParameterImproved)
        {
            if (mEliteLootCount >= m_SurvivalParameter.SuperEnemyLootMax)
            {
                return -1;
            }
            float rand = Random.value;
            float loot = 0f;
            for (int i = 0; i < data.EliteLoot.Length; i++)
            {
                if (rand < (loot += data.EliteLoot[i]))
                {
                    mEliteLootCount++;
                    return i + 1;
                }
            }
            return -1;
        }

        float rate = enemy.IsRanger() ? data.RangeLoot : (enemy.CreatureType == ECreatureType.PRIEST_ENEMY ? data.PriestLoot : data.MeleeLoot);
        if (mNormalLootCount < m_SurvivalParameter.NormalEnemyLootMax && Random.value < rate)
        {
            mNormalLootCount++;
            return 0;
        }
        return -1;
    }
}
