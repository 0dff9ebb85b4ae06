/*
 * Shows how many of the player's four buff timers are running and, while the detail panel is open,
 * one row per active buff with its remaining time. Update reads the serialized player's mBuffTime
 * every frame, so the count stays current with no outside calls, while OnShow only closes the
 * panel and refreshes the label. Button toggles the panel and ConfirmButton closes it.
 */
using UnityEngine;

public class UIBuffManager : MonoBehaviour {
	
	public GameObject Button;
	public UILabel NumLabel;
	public GameObject Detail;
	public UIGrid Grid;
	public GameObject[] DetailInfo;
	public UILabel[] Labels;
	public GameObject BackGround;
	public GameObject ConfirmButton;
	public float MinScaleY;
	// Use this for initialization
	void Start () {
		if(Detail)
			Detail.SetActive(false);
		UIEventListener.Get(Button).onClick = OnClick;
		UIEventListener.Get(ConfirmButton).onClick = OnConfirmButtonClick;
	}
	
	public void OnClick(GameObject button)
	{
		Detail.SetActive(!Detail.activeSelf);
	}
	
	public void OnConfirmButtonClick(GameObject button)
	{
		Detail.SetActive(false);	
	}
	
	public void OnShow()
	{
		Detail.SetActive(false);
		int num = 0;
		float[] buffTime = GameWorld.GetInstance().GetSerializedPlayer().mBuffTime;
		// Only the first four timers are read, so mBuffTime, DetailInfo and Labels each need at
		// least four entries.
		for(int i = 0; i < 4; ++i){
			if(buffTime[i] > float.Epsilon)
				++num;
		}
		if(num>0)
			NumLabel.text = num.ToString ();	
	}
	
	// Update is called once per frame
	void Update () {
		int num = 0;
		float[] buffTime = GameWorld.GetInstance().GetSerializedPlayer().mBuffTime;
		for(int i = 0; i < 4; ++i){
			if(buffTime[i] > float.Epsilon)
				++num;
		}
		
		if(Detail.activeSelf){
			bool isChange = false;
			for(int i = 0; i < 4; ++i){
				if(buffTime[i] > float.Epsilon){
					if(!DetailInfo[i].activeSelf)
					{
						DetailInfo[i].SetActive(true);
						isChange = true;
					}
					
					// Hours are floored and minutes rounded up: 3700 s gives 1 and ceil(100/60) =
					// 2, shown as 1h2m, while 90 s shows 2m.
					int hou = Mathf.FloorToInt(buffTime[i] / 3600);
					int min = Mathf.CeilToInt((buffTime[i] - hou * 3600) / 60);
					if(hou > 0){
						Labels[i].text = hou.ToString() + "h" + min.ToString() + "m";
					}else if(min >0){
						Labels[i].text = min.ToString() + "m";
					}
				}else{
					if(DetailInfo[i].activeSelf)
					{
						DetailInfo[i].SetActive(false);
						isChange = true;
					}
				}
			}
			if(isChange){
				Grid.repositionNow = true;
				if(num > 0){
					// Background height runs linearly from MinScaleY for one buff to 1 for four;
					// with MinScaleY 0.4 and two buffs it is 0.6.
					float tmpHeight = MinScaleY + (num - 1) * (1-MinScaleY) / 3;
					BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x , tmpHeight, BackGround.transform.localScale.z);
				}
			}
		}
		if(num == 0)
		{
			Detail.SetActive(false);
			PageSwitch.GetInstance().BuffButton.SetActive(false);
		}
		
		NumLabel.text = num.ToString();
	}
}
