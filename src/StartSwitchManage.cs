using UnityEngine;

public class StartSwitchManage : SwitchMange {

	// Use this for initialization
	void Start () {
		// Flurry starts only on Android; the reward runs only when a launcher exists.
		if(Application.platform == RuntimePlatform.Android){
			FlurryScript.isStart();	
		}
		if(GameLauncher.sInstance!=null)
		{
			GameLauncher.sInstance.StartReward();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void GameCenter()
	{
	}
	
	public override void Show()
	{
		base.Show();
	}
	public override void Hide()
	{
		base.Hide ();
		// Hiding this page also hides the shared background.
		PageSwitch.GetInstance().BackGround.Hide();
	}
}
