using UnityEngine;

public class SummonSwitchManage : SwitchMange {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows and hides the shared background together with this page.
	/// </summary>
	public override void Show()
	{
		base.Show();
		PageSwitch.GetInstance().BackGround.Show();
	}
	
	public override void Hide()
	{
		base.Hide();
		PageSwitch.GetInstance().BackGround.Hide();
	}
}
