/*
 * Keeps one score per achievement type in static tables and pays an achievement's money once, at
 * the moment its score first reaches its full mark. Kill and infection events each add one to
 * every tier of their three-tier series, while combo counts only raise scores. Scores are capped
 * at the full mark, so a finished achievement never pays again. Report counts the finished ones
 * for the log, and Update hands the HUD its refresh.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievement scores. An achievement is earned when its score reaches its full mark; it then pays
/// its money in coins and queues the HUD pop-up.
/// </summary>
public class Achievement
{
    /// <summary>
    /// All state lives in the static tables, so this instance is only a handle for callers.
    /// </summary>
    private static Achievement sInstance = new Achievement();

    public static Achievement GetInstance()
    {
        return sInstance;
    }

    public static Dictionary<EAchievermentType, int> AchievermentScoreDic = new Dictionary<EAchievermentType, int>();
    public static Dictionary<EAchievermentType, int> AchievermentFullMarkDic = new Dictionary<EAchievermentType, int>();
    public static Dictionary<EAchievermentType, int> AchievermentMoney = new Dictionary<EAchievermentType, int>();

    private static readonly EAchievermentType[] sKillSeries = { EAchievermentType.FIRST_BLOOD, EAchievermentType.BLOOD_WATER, EAchievermentType.BLOOD_HELL };
    private static readonly EAchievermentType[] sInfectSeries = { EAchievermentType.INFECTION_SPREAD, EAchievermentType.PLAGUE_SPREAD, EAchievermentType.NONE_LEFT };
    private static readonly EAchievermentType[] sComboSeries = { EAchievermentType.EARLY_HIT, EAchievermentType.RELENTLESS, EAchievermentType.COHERENT };

    /// <summary>
    /// Every enum value gets score 0, full mark 1 and money 100 before the series and
    /// LARGE_CORPORATION override them; FIRST_BLOOD, for example, ends with full mark 100 and money
    /// 200.
    /// </summary>
    static Achievement()
    {
        foreach (EAchievermentType type in System.Enum.GetValues(typeof(EAchievermentType)))
        {
            AchievermentScoreDic[type] = 0;
            AchievermentFullMarkDic[type] = 1;
            AchievermentMoney[type] = 100;
        }
        SetSeries(sKillSeries, new int[] { 100, 1000, 10000 }, new int[] { 200, 500, 1000 });
        SetSeries(sInfectSeries, new int[] { 10, 100, 1000 }, new int[] { 200, 500, 1000 });
        SetSeries(sComboSeries, new int[] { 20, 50, 100 }, new int[] { 200, 500, 1000 });
        AchievermentFullMarkDic[EAchievermentType.LARGE_CORPORATION] = 20;
        AchievermentMoney[EAchievermentType.LARGE_CORPORATION] = 500;
    }

    /// <summary>
    /// The three arrays are read by the same index, so fullMarks and money need at least as many
    /// entries as series.
    /// </summary>
    private static void SetSeries(EAchievermentType[] series, int[] fullMarks, int[] money)
    {
        for (int i = 0; i < series.Length; i++)
        {
            AchievermentFullMarkDic[series[i]] = fullMarks[i];
            AchievermentMoney[series[i]] = money[i];
        }
    }

    public void AddAchievementScore(EAchievermentType type, bool showPopup)
    {
        SetScore(type, AchievermentScoreDic[type] + 1, showPopup);
    }

    /// <summary>
    /// A lower or equal score is ignored, and the pop-up is always requested.
    /// </summary>
    public void SetMaxAchievementScore(EAchievermentType type, int score)
    {
        if (score > AchievermentScoreDic[type])
        {
            SetScore(type, score, true);
        }
    }

    /// <summary>
    /// After the 100th kill FIRST_BLOOD pays 200, while BLOOD_WATER waits for 1000.
    /// </summary>
    public void AddKilledEnemyNum()
    {
        foreach (EAchievermentType type in sKillSeries)
        {
            AddAchievementScore(type, true);
        }
    }

    public void AddInfectEnemyNum()
    {
        foreach (EAchievermentType type in sInfectSeries)
        {
            AddAchievementScore(type, true);
        }
    }

    /// <summary>
    /// A combo of 60 finishes EARLY_HIT (20) and RELENTLESS (50), paying 200 + 500, and leaves
    /// COHERENT at 60 of 100.
    /// </summary>
    public void SetMaxComboNum(int combo)
    {
        foreach (EAchievermentType type in sComboSeries)
        {
            SetMaxAchievementScore(type, combo);
        }
    }

    private void SetScore(EAchievermentType type, int score, bool showPopup)
    {
        int fullMark = AchievermentFullMarkDic[type];
        // The stored score is capped, so reached is true only on the call that crosses the mark.
        // Later calls find the stored score equal to the mark and pay nothing.
        bool reached = AchievermentScoreDic[type] < fullMark && score >= fullMark;
        AchievermentScoreDic[type] = Mathf.Min(score, fullMark);
        if (reached)
        {
            Economic.GetInstance().AddCash(AchievermentMoney[type]);
            if (showPopup)
            {
                HUDManager.GetInstance().PopupAchievement(type);
            }
        }
    }

    /// <summary>
    /// No achievement service runs on this device, so the report goes to the log.
    /// </summary>
    public void Report()
    {
        int complete = 0;
        foreach (KeyValuePair<EAchievermentType, int> score in AchievermentScoreDic)
        {
            // Since scores are capped, complete means the stored score equals the full mark.
            if (score.Value >= AchievermentFullMarkDic[score.Key])
            {
                complete++;
            }
        }
        // The total counts every enum value, including types that no series sets.
        Debug.Log("Achievements: " + complete + "/" + AchievermentFullMarkDic.Count);
    }

    public void Update()
    {
        HUDManager.GetInstance().UpdateAchievement();
    }
}
