/*
 * Drives the login reward panel from static state that other code fills. Setting ShouldShow makes
 * the next Update redraw the items and open the panel only if mithril or a companion reward is
 * pending. Claiming goes through GameLauncher, and OnPostRetrive then credits the mithril, clears
 * the pending rewards, saves and hides the panel.
 */
using UnityEngine;

/// <summary>
/// The seven-day login reward panel. GameLauncher fills the statics from the reward server; the
/// claim button asks the server again and OnPostRetrive credits the mithril it granted.
/// </summary>
public class UIDailyReward : MonoBehaviour
{
    public static bool ShouldShow;
    public static int mithirl;
    public static int date;
    public static bool hasAssistReward;
    public static bool IsShutDown;
    public static UIDailyReward sInstance;

    public UIRewardItem[] m_Items;
    public GameObject m_Panel;

    void Awake()
    {
        sInstance = this;
    }

    void OnDestroy()
    {
        sInstance = null;
    }

    void Start()
    {
        foreach (UIRewardItem item in m_Items)
        {
            UIEventListener.Get(item.retriveNow).onClick = OnRetrive;
        }
    }

    void Update()
    {
        if (ShouldShow)
        {
            ShouldShow = false;
            Refresh();
            m_Panel.SetActive(HasAnyReward());
        }
    }

    public bool HasAnyReward()
    {
        return mithirl > 0 || hasAssistReward;
    }

    void Refresh()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            // date is the index of today's item: with date 2, items 0 and 1 show as collected,
            // item 2 as today's claim and the rest as upcoming.
            if (i < date)
            {
                m_Items[i].SetState(ERewardState.AlreadyRetrived_Yesterday);
            }
            else if (i == date)
            {
                m_Items[i].SetState(HasAnyReward() ? ERewardState.WaitingRetrive_Today : ERewardState.AlreadyRetrived_Today);
                m_Items[i].mithirl.text = mithirl.ToString();
            }
            else
            {
                m_Items[i].SetState(ERewardState.WaitingRetrive_Tomorrow);
            }
        }
    }

    void OnRetrive(GameObject go)
    {
        GameLauncher.sInstance.StartDialyReward(false);
    }

    public void OnPostRetrive(bool hasStar)
    {
        Economic.GetInstance().AddMithril(mithirl);
        Debug.Log("Daily reward: " + mithirl + " mithril");
        // Cleared after crediting, so a repeated call adds nothing.
        mithirl = 0;
        hasAssistReward = false;
        GameApp.GetInstance().Save();
        Refresh();
        m_Panel.SetActive(false);
    }
}
