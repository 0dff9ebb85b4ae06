/*
 * Shows a countdown label while the object is active. Each time the one-second text timer is
 * ready, it formats the localized string with mTimeLeft and then lowers it. The object deactivates
 * itself once the main timer fires.
 */
using UnityEngine;

public class InvinCountDown : MonoBehaviour
{

    public GameObject m_textLabel;
    protected UILabel mLabel;

    protected Timer	mTimer;
    protected Timer mTextTimer;
    protected int mTimeLeft;

    protected string localStr;

	// Use this for initialization
	void Awake ()
	{
        mLabel = m_textLabel.GetComponent<UILabel>();
        mTimer = new Timer();
        mTimer.SetTimer(5.0f, false);
        mTextTimer = new Timer();
        mTextTimer.SetTimer(1.0f, true);

        localStr = LocalizationManager.GetInstance().GetString("ONLINE_FFA_INVIN");
	
	}
	
	void Start () {
	
	}

    void Update()
    {
        if (mTextTimer.Ready())
        {
            mTextTimer.Do();
            mLabel.text = string.Format(localStr, mTimeLeft);
            mTimeLeft -= 1;
        }
        if (mTimer.Ready())
        {
            NGUITools.SetActive(gameObject, false);
        }
    }
    public void SetCountDown(float timeLeft)
    {
        // The seconds are truncated for display, so 4.7 shows 4 first, then 3 and so on, while the
        // hide timer still runs for the full 4.7.
        mTimeLeft = (int)timeLeft;
        NGUITools.SetActive(gameObject, true);
        mTimer.SetTimer(timeLeft, false);
    }
}
