using UnityEngine;

public class RewardButtonMessage : MonoBehaviour {

	public GridManage m_GridManage;
	public UIAssistantSortID m_SortID;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each click adds the reward zombie at m_SortID.m_Index; both references must be assigned.
	/// </summary>
	void OnClick() {
		m_GridManage.AddRewardZombie (m_SortID.m_Index);

	}
}
