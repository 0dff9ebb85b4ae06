/*
 * Filters a soldier grid by type when clicked. Awake fetches the UISoldierGrid from the linked
 * object, and OnClick passes -1 for ESoldier_None, or 0, 1 or 2 for the three types, to
 * ListSoldier.
 */
using UnityEngine;

public class UIViewSoldierButton : MonoBehaviour {
	public enum ESoldierType
	{
		ESoldier_None = -1,
		ESoldier_Type01 = 0,
		ESoldier_Type02,
		ESoldier_Type03,
	}
	
	public GameObject m_SoldierGrid = null;
	public ESoldierType m_SoldierType = ESoldierType.ESoldier_None;

	UISoldierGrid mUISoldierGrid = null;
	
	void Awake()
	{
		if(m_SoldierGrid != null)
		{
			mUISoldierGrid = m_SoldierGrid.GetComponent<UISoldierGrid>();
		}
        else
        {
            Debug.LogError("Property m_SoldierGrid is null!! ");
        }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// The numbers passed match the enum's own values, so Type02 lists category 1.
		if(m_SoldierType == ESoldierType.ESoldier_None)
		{
			mUISoldierGrid.ListSoldier(-1);
		}
		else if(m_SoldierType == ESoldierType.ESoldier_Type01)
		{
			mUISoldierGrid.ListSoldier(0);
		}
		else if(m_SoldierType == ESoldierType.ESoldier_Type02)
		{
			mUISoldierGrid.ListSoldier(1);
		}
		else if(m_SoldierType == ESoldierType.ESoldier_Type03)
		{
			mUISoldierGrid.ListSoldier(2);
		}
	}
}
