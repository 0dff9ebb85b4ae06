/*
 * Shows one companion cell in the harvest or storage grid. Init either fills the cell from a
 * companion or empties it. The GameObject name it sets, "Item" or "ItemNull", is what
 * HarvestAssistantManage reads to tell occupied cells from empty ones when it saves and sells.
 */
using UnityEngine;

public class StroageItemManage : UIPageController
{
	public UILabel mName;
	public UILabel mlevel;
	public UISprite Icon;
	public UISprite HeadIcon;
	public UIStarsIcon EliteStar;
	public GameObject HighLightBack;
	public GameObject AssistantInfo;
	public SerializedAssistant Avatar;
	/// <summary>
	/// Decides whether an emptied cell is hidden: only Harvest cells are deactivated by Init(null).
	/// </summary>
	public SettleItemManage ItemManageType = SettleItemManage.Harvest;
	protected bool mIsDragging = false;
	protected bool mIsCursor = false;
	public UIDraggablePanel draggablePanel;
	[HideInInspector]
	private UIPanel panel;
	protected float b = 0.785f;
	protected float c = 2.355f;

	void Awake ()
	{
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIDraggablePanel>();

				if (draggablePanel == null)
					draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
			}
			panel = null;
		}
	}

	void Start ()
	{
		if (draggablePanel == null)
		{
			// Without an assigned panel, the nearest UIDraggablePanel among the parents is used.
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
	}
	void Update ()
	{

	}

	/// <summary>
	/// A null companion empties the cell. This is also how HarvestAssistantManage clears harvest
	/// cells after selling.
	/// </summary>
	public void Init(SerializedAssistant mAvatar = null)
	{
		Avatar = mAvatar;
		if (Avatar != null) {
			gameObject.SetActive (true);
			AssistantInfo.SetActive (true);
			// The info block is reset to the cell's origin, so a filled cell shows its info in
			// place.
			AssistantInfo.transform.localPosition = Vector3.zero;
			mName.text = Avatar.mName;
			EliteStar.Show(mAvatar.mStarsLevel);
			mlevel.text = "Lv:" + Avatar.mLevel;
			SetIcon (Icon, (ECreatureType)Avatar.mType, false);
			SetHeadPortrait (HeadIcon, (ECreatureType)Avatar.mType, Avatar.mLevel);
			// This name marks the cell as occupied for saving and selling.
			gameObject.name = "Item";
		} else {
			AssistantInfo.SetActive(false);
			EliteStar.Show(0);
			gameObject.name = "ItemNull";
			// Empty cells get the EmptySlot sort ID, so grid sorting can treat them as free slots.
			UIAssistantSortID.SetSortID(gameObject, AssistantSortID.EmptySlot);
			if(ItemManageType == SettleItemManage.Harvest)
				gameObject.SetActive (false);
		}
	}
	
	public void HideAssistantInfo()
	{
		AssistantInfo.SetActive(false);
	}

	public bool IsElite(SerializedAssistant mRole) 
	{
		if (mRole.mColorTeamSkill != (int)ECreatureSkill.SKILL_COLORTEAM_FIRE && 
			mRole.mColorTeamSkill != (int)ECreatureSkill.SKILL_COLORTEAM_FIRE)
		{
			return true;
		} 
		return false;
	}
}
