using UnityEngine;

/// <summary>
/// Steps through the tutorial: a step asked for is shown after its delay, once, in order.
/// </summary>
public class TutorialManager
{
    public static TutorialManager me = new TutorialManager();

    public static TutorialManager GetInstance()
    {
        return me;
    }

    private ETutorialIndex_v37 mCurrentIndex = ETutorialIndex_v37.EChooseLevel;
    private ETutorialIndex_v37 mNextIndex;
    private float mShowTime;
    private bool mIsWaiting;

    public ETutorialIndex_v37 GetCurrentIndex()
    {
        return mCurrentIndex;
    }

    public void ShowIfNeed(ETutorialIndex_v37 index, float delay)
    {
        if (index > mCurrentIndex && index < ETutorialIndex_v37.ECOUNT)
        {
            mNextIndex = index;
            mShowTime = Time.time + delay;
            mIsWaiting = true;
        }
    }

    /// <summary>
    /// Only while the tutorial level runs.
    /// </summary>
    public void ShowIfNeedIn(ETutorialIndex_v37 index, float delay)
    {
        if (TutorialEnemySpawner.IsTutorialEnemy())
        {
            ShowIfNeed(index, delay);
        }
    }

    public void Update()
    {
        if (mIsWaiting && Time.time >= mShowTime)
        {
            mIsWaiting = false;
            mCurrentIndex = mNextIndex;
            Debug.Log("Tutorial: " + mCurrentIndex);
        }
    }
}
