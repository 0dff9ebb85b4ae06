using UnityEngine;

// multi player specific
public class UIRebirthCountDown : MonoBehaviour
{
	public GameObject m_textLabel;

	protected UILabel mLabel;
	protected Timer mTimer;
	protected Timer mTextTimer;
	protected int mTimeLeft;
	protected string localStr;
	protected string killerName;
    
	// Use this for initialization
	void Awake()
	{
		mLabel = m_textLabel.GetComponent<UILabel>();
		mTimer = new Timer();
		// 5 seconds before rebirth
		mTimer.SetTimer(5.0f, false);
		mTextTimer = new Timer();
		mTextTimer.SetTimer(1.0f, true);
		localStr = LocalizationManager.GetInstance().GetString("MSG_FFA_KILLED");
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
			// The text shows the number before it is lowered, so the first tick shows the whole
			// seconds left.
			mLabel.text = string.Format(localStr, killerName, mTimeLeft);
			mTimeLeft --;
		}
		if (mTimer.Ready())
		{
			NGUITools.SetActive(gameObject, false);
			// do not need to send request if not multiplayer
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				// after respawn, send rebirth to server
				Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
				// calculate rebirth points
				byte rebirthpoints = (byte)GameWorld.GetInstance().GetFarFromEnemySpawnPoint(player);
                
				PlayerRebirthRequest request = new PlayerRebirthRequest(rebirthpoints);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			}
		}
	}
	
	public void SetCountDown(float timeLeft)
	{
		// Cut to whole seconds: 4.7 shows as 4.
		mTimeLeft = (int)timeLeft;
		NGUITools.SetActive(gameObject, true);
		mTimer.SetTimer(timeLeft, false);
		RemotePlayer player = GameWorld.GetInstance().GetRemotePlayerByUserID(Lobby.GetInstance().WhoKilledMe);
		if (player == null)
		{
			killerName = string.Empty;
		}
		else
		{
			killerName = player.GetDisplayName();
		}
		// Cleared once read, so the next death does not show an old killer.
		Lobby.GetInstance().WhoKilledMe = -1;
	}
}
