/*
 * Pause menu with continue, quit and restart buttons. Quit and restart first open a warning tip
 * whose confirm callback runs OnQuit or OnRestart. The static GeneralOnQuit and GenericRestart
 * hold the shared quit and restart steps, are also called from UISuggest, and both set
 * Time.timeScale back to 1.
 */
using UnityEngine;

public class UIPauseMenu : MonoBehaviour
{
	public GameObject PopupFailPanel;
	public GameObject continueButton;
	public GameObject quitButton;
	public GameObject restartButton;

	public UIGrid Grid;

	private static UIPauseMenu sInstance = null;
	public static bool	IsActive()
	{
		// False when no instance is alive or its object is inactive.
		return (null != sInstance) && sInstance.gameObject.activeSelf;
	}

	void OnDestroy()
	{
		// Cleared so IsActive never reaches into a destroyed menu.
		sInstance = null;
	}

	void Awake()
	{
		sInstance = this;

		UIEventListener listener = UIEventListener.Get(continueButton);
		listener.onClick += OnContinue;
		
		listener = UIEventListener.Get(quitButton);
		listener.onClick += OnQuitButton;

		listener = UIEventListener.Get(restartButton);
		listener.onClick += OnRestartButton;
	}

	void OnEnable()
	{
		if (Application.isPlaying)
		{
			// The restart button is hidden in the arena sub mode, and the grid is then
			// repositioned so the remaining buttons close the gap.
			if (GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())
			{
				restartButton.SetActive(false);
			}
			else
			{
				restartButton.SetActive(true);
			}

			if (Grid)
			{
				Grid.Reposition();
			}
		}
		
		// no pause menu for multiplayer
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayerMode())
		{
			gameObject.SetActive(false);
		}	
	}

	public void OnQuitButton(GameObject go)
	{
		if (GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())
		{	
			// The arena uses its own warning text, but both branches confirm into OnQuit.
			UIMessageBox.GetInstance().PopWarningManage.ShowWarningTip("MESSAGE_ARENAQUIT", OnQuit);
		}
		else
		{
			UIMessageBox.GetInstance().PopWarningManage.ShowWarningTip("MESSAGE_QUIT", OnQuit);
		}
	}
	
	void OnRestartButton(GameObject go)
	{
		UIMessageBox.GetInstance().PopWarningManage.ShowWarningTip("MESSAGE_RESTART", OnRestart);
	}

	void OnContinue(GameObject go)
	{
		Time.timeScale = 1f;
		gameObject.SetActive(false);
		AudioManager.GetInstance().OnPause(false);
	}

	/// <summary>
	/// nextPage only matters outside the arena sub mode; in the arena, survival is ended instead of
	/// jumping scenes. The server is told first, then the critical, passive and screen-text popups
	/// are cleared before music and scene change.
	/// </summary>
	public static void GeneralOnQuit(PageMessage nextPage = PageMessage.PageStart)
	{
		// tell server client is quiting
		LocalPlayer.GetInstance().QuitOnlineBattle();
		
		UICritical.CleanAll();
		UIUsePassive.CleanAll();
		UIScreenText.CleanAll();
		Time.timeScale = 1f;
		AudioManager.GetInstance().PlayMusic(ESoundName.music_lose, false);
		if (GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())
		{
			GameWorld.GetInstance().EndSurvival();
		}
		else
		{
			HUDManager.GetInstance().JumpToMultiScene(true, nextPage);
		}		
	}

	public static void GenericRestart()
	{
        AudioManager.GetInstance().PlayMusic(ESoundName.music_battle, true);
		Time.timeScale = 1f;
		// we don't close popup.
		// but didn't see popup. 
		// and should change time scale
		GameLogic.GetInstance().Restart();
	}

	void OnQuit()
	{
		gameObject.SetActive(false);
		// While the fail panel is up, quitting opens the suggest page instead of leaving. Its
		// shouldContinue is set false, so the thank button there quits rather than restarts.
		if (null != PopupFailPanel && PopupFailPanel.activeSelf)
		{
			InGameHUD.GetInstance().PlayerDeadPopup.gameObject.SetActive(false);
			GameObject suggestPage = InGameHUD.GetInstance().SuggestPage;
			suggestPage.SetActive(true);
			// ensure this is not can continue anymore
			suggestPage.GetComponent<UISuggest>().shouldContinue = false;
		}
		else
		{
			if (PopupFailPanel)
			{
				PopupFailPanel.SetActive(false);
			}
			GeneralOnQuit();
		}
	}
	
	public void OnRestart()
	{
		gameObject.SetActive(false);
		// parent should be fail manage popup
		if (PopupFailPanel)
		{
			PopupFailPanel.SetActive(false);
		}
		GenericRestart();
	}

	// Update is called once per frame
	void Update()
	{
	}
}
