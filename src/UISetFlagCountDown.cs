/*
 * Shows a five-second countdown after SetFlagPlayer names a player. Four localized formats are
 * chosen by two flags: whether the choice was by venus, and whether the named player is the local
 * one. The local name comes from user state, and a remote name comes from the world, or "Null"
 * when not found. Update rewrites the text each second and hides the object when the five-second
 * timer is ready.
 */
using UnityEngine;

public class UISetFlagCountDown : MonoBehaviour
{
	public static UISetFlagCountDown sInstance;

	public GameObject m_textLabel;

	protected int mFlagPlayerId;
	protected UILabel mLabel;
	protected Timer mTimer;
	protected Timer mTextTimer;
	protected int mTimeLeft;
	protected string mName;
	protected string localStrMeVenus;
	protected string localStrOtherVenus;
	
	protected string mRemoteStrToZombie;
	protected string mLocalStrToZombie;
	protected bool IsByVenus=false;
	protected bool IsMeBig = false;

	void Awake()
	{
		mLabel = m_textLabel.GetComponent<UILabel>();
		mTimer = new Timer();
		mTimer.SetTimer(5.0f, false);
		mTextTimer = new Timer();
		mTextTimer.SetTimer(1.0f, true);
		mLocalStrToZombie = LocalizationManager.GetInstance().GetString("MSG_CATCH_FLAG2");
		mRemoteStrToZombie = LocalizationManager.GetInstance().GetString("MSG_CATCH_FLAG");
		localStrMeVenus = LocalizationManager.GetInstance().GetString("MSG_NET_BIG");
		localStrOtherVenus = LocalizationManager.GetInstance().GetString("MSG_NET_SMALL");
		sInstance = this;
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if (mTextTimer.Ready())
		{
			mTextTimer.Do();
			// Formats for the local player take only the time; formats for a remote player take
			// the name and then the time.
			if (IsByVenus)
			{
				if (IsMeBig)
				{
					mLabel.text = string.Format(localStrMeVenus, mTimeLeft);
				}
				else
				{
					mLabel.text = string.Format(localStrOtherVenus, mName, mTimeLeft);
				}
			}
			else
			{
				if (IsMeBig)
				{
					mLabel.text = string.Format(mLocalStrToZombie, mTimeLeft);
				}
				else
				{
					mLabel.text = string.Format(mRemoteStrToZombie, mName, mTimeLeft);
				}
			}
			// Each tick shows the value before lowering it, so the text runs 5, 4, 3 and so on.
			mTimeLeft --;
		}
		if (mTimer.Ready())
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	public void SetFlagPlayer(int playerId,bool isByVenus)
	{
		NGUITools.SetActive(gameObject, true);
		mFlagPlayerId = playerId;
		// Both timers' state is reset here, so a new call restarts the five-second window even if
		// one is running.
		mTimer.SetTimer(5.0f, false);
		mTimeLeft = 5;
		if (LocalPlayer.GetInstance().GetUserID() == playerId)
		{
			UserState us = GameApp.GetInstance().GetUserState();
			mName = us.GetRoleName();
			IsMeBig = true;
		}
		else
		{
			RemotePlayer player = GameWorld.GetInstance().GetRemotePlayerByUserID(playerId);
			
			if (player != null)
            {
                mName = player.GetDisplayName();
            }
            else
            {
               mName = "Null";
            }
			IsMeBig = false;
		}
		IsByVenus = isByVenus;
	}
	
}
