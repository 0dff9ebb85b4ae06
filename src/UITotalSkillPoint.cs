/*
 * Shows the local player's skill tree point total in the attached label, filled at Start and
 * refreshed through the static sRefresh. sRefresh reaches the last instance to run Awake and does
 * nothing before any has.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UITotalSkillPoint : MonoBehaviour {
	static UITotalSkillPoint sInstance = null;
	UILabel mLabel = null;
	
	void Awake()
	{
		sInstance = this;
        mLabel = GetComponent<UILabel>();
	}
	
	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Refresh()
	{
		if(LocalPlayer.GetInstance() != null)
		{
			mLabel.text = "Total Point: " + LocalPlayer.GetInstance().GetSkillTree().TotalPoint;
		}
	}
	
	#region static methods
    public static void sRefresh()
	{
		if(null != sInstance)
		{
			sInstance.Refresh();
		}
	}
	#endregion
}
