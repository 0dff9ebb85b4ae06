using UnityEngine;

#region 团队界面 返回按钮
public class UITeamGoBackButton : MonoBehaviour {
	
	#region Monobehavioir
	void OnClick()
	{		
		// Saves before leaving the page so changes made here survive the page switch.
		SaveManager.GetInstance().SaveGame();
		HUDManager.GetInstance().GoBackPage();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion
}
#endregion
