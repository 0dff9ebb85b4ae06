/*
 * Per-level settings component: it holds the elite cap, the enemy level range, the camera list and
 * the combat-camera and zoom options. init copies the level range for LevelId from the
 * LevelIfoSetting table. CalculateEnemyLevel then sets mEnemyLevel either from fixedEnemyLevel or
 * from the player level clamped to that range, so init should run before it unless a fixed level
 * is used.
 */
using UnityEngine;

public class LevelSetting:MonoBehaviour
{
    public int m_MaxEliteNumber;	//最大精英怪物数
    
    
    public int m_MinEnemyLevelInThisLevel;
    public int m_MaxEnemyLevelInThisLevel;

    public float mEnemyLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Either way the result is finally clamped to 1–25. For example, player level 30 with a range
    /// of 5–20 gives 20. A fixed level of 40 gives 25.
    /// </summary>
    public void CalculateEnemyLevel(int playerLevel)
    {
        if (useFixedEnemyLevel)
        {
            mEnemyLevel = fixedEnemyLevel;
            mEnemyLevel = Mathf.Clamp(mEnemyLevel, 1, 25);
        }
        else
        {
            mEnemyLevel = Mathf.Clamp(playerLevel, m_MinEnemyLevelInThisLevel, m_MaxEnemyLevelInThisLevel);
            mEnemyLevel = Mathf.Clamp(mEnemyLevel, 1, 25);
        }
    }

    public GameObject[] CameraList;
    public bool IsZoomRelativeToCamera;
    public GameObject CombatCamera;
    public float CombatCameraSpeed;
    public float CombatCameraRotSpeed;
    public float CombatCameraTime;

    public int LevelId;
    public void init()
    {
        // The min and max are read from the table entry indexed by LevelId.
        EnemyTypesSet set = LevelIfoSetting.GetInstance().EnemyTypesSet[LevelId];
        m_MaxEnemyLevelInThisLevel = set.MaxLevel;
        m_MinEnemyLevelInThisLevel = set.MinLevel;
    }

    public bool useZoom = true;
    public bool useDefaultCombatCameraZoom = true;
    public float Zoom = 33.0f;


    public bool useFixedEnemyLevel = false;
    public int fixedEnemyLevel;
    /// <summary>
    /// Returns the first CameraList entry whose name matches exactly, or null if no entry matches.
    /// </summary>
    public GameObject GetCamera(string name)
    {
        foreach (GameObject go in CameraList)
        {
            if (go.name == name)
                return go;
        }
        return null;
    }
}
