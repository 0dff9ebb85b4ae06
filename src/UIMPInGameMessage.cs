/*
 * Shows an in-game label that either holds a fixed waiting text or counts down once per second
 * with a localized start message. Awake picks that message by whether the mode is flag-catching.
 * StartGameTimer arms the countdown and Update writes and lowers it. A counter of -1 means no
 * countdown is running, and ShowWaiting, EndGameTimer and HideAsWish all rely on that.
 */
using UnityEngine;
using System;

// multi player specific
public class UIMPInGameMessage : MonoBehaviour
{
	UILabel label;
	string localWaitingStr;
	string localGameStartMsg;
	Timer timer = new Timer(1.0f);
	int counter = -1;
	// Use this for initialization
	void Awake()
	{
		label = gameObject.GetComponentInChildren<UILabel>();
		localWaitingStr = LocalizationManager.GetInstance().GetString("BUTTON_WAIT");
		if (GameApp.GetInstance().GetGameMode().IsCatchFlagMode())
		{	
			localGameStartMsg = LocalizationManager.GetInstance().GetString("MSG_GAME_START_MSG");
		}
		else
		{
			// 混战淘汰
			localGameStartMsg = LocalizationManager.GetInstance().GetString("MSG_FFA_START");
		}
		counter = -1;
	}
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		// The label shows the current value and then the counter drops, so StartGameTimer(3) ends
		// with 0 on screen and counter at -1. Updates then stop, but the object stays visible.
		if (counter >= 0 && timer.Ready())
		{
			timer.Do();
			label.text = String.Format(localGameStartMsg, counter);
			counter --;
		}
	}
	
	public void ShowWaiting()
	{
		counter = -1;
		gameObject.SetActive(true);
		label.text = localWaitingStr;
	}
	
	public void StartGameTimer(int c)
	{
		counter = c;
		timer.SetTimer(1.0f, true);
		gameObject.SetActive(true);
		label.text = String.Format(localGameStartMsg, counter);
	}

	public void EndGameTimer()
	{
		counter = -1;
		gameObject.SetActive(false);
	}
	
	public void HideAsWish()
	{
		// Hides only while no countdown runs, so a running start timer is never cut off.
		if (counter == -1 && gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
}
