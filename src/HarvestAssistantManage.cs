/*
 * Runs the page that settles companions after a battle. Start fills a harvest grid with one cell
 * per summon stone held by the local player and a storage grid with one cell per owned slot.
 * OnDisable turns the final layout of both grids into saved state. A cell counts as occupied only
 * while its GameObject is named "Item", which StroageItemManage.Init sets. Storage cells become
 * the new companion repository, while harvest cells have their gear removed and are sold for cash
 * before the game is saved.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HarvestAssistantManage : MonoBehaviour
{
	private List<SerializedAssistant> AssistantRepo ;
	public GameObject HarvestGrid;
	public GameObject HarvestPrefab;
	public GameObject StorageGrid;
	public GameObject StoragePrefab;
	public UILabel SlotNumUsageAmount;
	public UILabel SlotPrice;
	/// <summary>
	/// Filled by InitHarvest, which appends without clearing, so a second call would add every
	/// stone again.
	/// </summary>
	List<SerializedAssistant> BattleAssistant = new List<SerializedAssistant>();
	void Start ()
	{
		AssistantRepo = GameWorld.GetInstance().GetAssistantRepo();
		// AssistantRepo must be fetched first, because the label and InitStorage both read it.
		RefreshSlotNumUsageAmount();
		InitHarvest();
		InitStorage();
		SlotPrice.text = CreatureParameter.GetInstance().MoneySet.SlotsPrice.Mithril.ToString();
	}
	void Update ()
	{
	}
	/// <summary>
	/// Leaving the settle page keeps the companions moved to storage cells and sells, once, those
	/// left in the harvest grid: their price is paid and the progress saved.
	/// </summary>
	void OnDisable ()
	{
		// Saving reads the storage grid, and selling reads the harvest grid while its cells are
		// still named "Item". Running the reset loop first would rename them "ItemNull" and
		// nothing would be sold.
		SaveSettleAssistant ();
		Economic.GetInstance ().AddCash (SellSettleAssistant ());
		for (int i = 0; i < HarvestGrid.transform.childCount; ++i) {
			HarvestGrid.transform.GetChild (i).GetComponent<StroageItemManage> ().Init (null);
		}
		// Runs after the repository is replaced and the cash is added, so both are kept in the
		// save.
		SaveManager.GetInstance ().SaveGame ();
	}
	/// <summary>
	/// Inits the player own stoage item on storage grid
	/// </summary>
	public void InitStorage()
	{
		int itemSlotCount = Economic.GetInstance ().SlotsLimitNum;
		// One cell per owned slot, filled in repository order. With 6 slots and 4 companions,
		// cells 0 to 3 are filled and 4 and 5 are empty.
		for (int iter = 0; iter < itemSlotCount; ++iter) {
			GameObject tItem = NGUITools.AddChild (StorageGrid, StoragePrefab);
			tItem.SetActive (true);
			if (iter < AssistantRepo.Count) {
				tItem.GetComponent<StroageItemManage> ().Init (AssistantRepo [iter]);
			} else {
				tItem.GetComponent<StroageItemManage> ().Init (null);
			}
		}
		RepositionNow (StorageGrid);
	}
	public void InitHarvest ()
	{
		foreach (ZombieSummonStone item in LocalPlayer.GetInstance().GetZombieSunmmonStones()) {
			SerializedAssistant assistant = new SerializedAssistant ();
			assistant.Init (item);
			BattleAssistant.Add (assistant);
		}
		#region Init items of harvest grid
		// The harvest grid gets no cells and no reposition when the player holds no stones.
		if (BattleAssistant != null && BattleAssistant.Count > 0) {
			for (int iter = 0; iter < BattleAssistant.Count; ++iter) {
				GameObject tItem = NGUITools.AddChild (HarvestGrid, HarvestPrefab);
				tItem.SetActive (true);
				tItem.GetComponent<StroageItemManage> ().Init (BattleAssistant[iter]);
			}
			RepositionNow (HarvestGrid);
		}
		#endregion
	}
	public void RefreshSlotNumUsageAmount()
	{
		int tSlot = Economic.GetInstance().SlotsLimitNum;
		// Shows stored companions over owned slots, for example "4/6".
		SlotNumUsageAmount.text = AssistantRepo.Count + "/" + tSlot;
	}
	public void RepositionNow(GameObject mGrid)
	{
		UIGrid grid = UIUtil.FindComponent<UIGrid>(mGrid);
		if (grid != null)
		{
			grid.repositionNow = true;
		}
	}

	/// <summary>
	/// Adds a blank item in the storage addition.
	/// </summary>
	public void AddBlankItem ()
	{
		int itemSlotCount = Economic.GetInstance ().SlotsLimitNum;
		// Once owned slots reach the configured maximum, only a tip is shown and nothing is
		// charged.
		if (itemSlotCount >= CreatureParameter.GetInstance().MoneySet.SlotsLimit)
		{
			UIMessageBox.GetInstance().PopWarningManage.ShowTip("SlotsFull");
		}
		else
		{
			int addItemMoney = 5;
			if (Economic.GetInstance ().TotalMithril >= addItemMoney)
			{
				// The charge and the slot count change before the cell is added, so the refreshed
				// label already shows the new limit.
				Economic.GetInstance().AddMithril(-addItemMoney);
				Economic.GetInstance ().SlotsLimitNum++;
				GameObject tItem = NGUITools.AddChild (StorageGrid, StoragePrefab);
				tItem.SetActive (true);
				// Named "ItemNull" without calling Init, so SaveSettleAssistant treats the new
				// cell as empty.
				tItem.name = "ItemNull";
				UIAssistantSortID.SetSortID(tItem, AssistantSortID.EmptySlot);
				RepositionNow (StorageGrid);
				RefreshSlotNumUsageAmount();
			}
			else
			{
				UIMsgBox.instance.ShowMessage(new InGameMessageHandler (), LocalizationManager.GetInstance ().GetString ("MESSAGE_NOENOUGHMITHRIL"), (byte)UIMsgBox.ButtonType.OKANDCANCEL, 9);
			}
		}
	}
	public void SaveSettleAssistant()
	{
		List<SerializedAssistant> tAssistantRepo = GameWorld.GetInstance().GetAssistantRepo();
		List<SerializedAssistant> TempAssistantRepo = new List<SerializedAssistant>();
		for (int i = 0; i < StorageGrid.transform.childCount; ++i) {
			GameObject tGameObject = StorageGrid.transform.GetChild (i).gameObject;
			// Empty cells are named "ItemNull" and are skipped. Kept companions are collected in
			// the grid's child order.
			if (tGameObject.name.Equals("Item")) {
				TempAssistantRepo.Add(tGameObject.GetComponent<StroageItemManage>().Avatar);
			}
		}
		// A different count alone marks the team as changed.
		bool isTeamMembersChange = (tAssistantRepo.Count != TempAssistantRepo.Count) ? true : false;
		if (!isTeamMembersChange && TempAssistantRepo.Count > 0)
		{
			foreach (SerializedAssistant item in tAssistantRepo)
			{
				bool isFind = false;
				foreach (SerializedAssistant item1 in TempAssistantRepo)
				{
					// Matching is by reference and ignores order, so reordering the same
					// companions is not counted as a change.
					if (item == item1)
					{
						isFind = true;
						break;
					}
				}
				if (!isFind)
				{
					isTeamMembersChange = true;
					break;
				}
			}
		}

		// The flag is only ever raised here. An unchanged team leaves any earlier value alone.
		if (isTeamMembersChange)
		{
			GameApp.GetInstance().GetGlobalState().NeedCheckTeam = isTeamMembersChange;
		}

		// The list returned by GetAssistantRepo is refilled in place instead of being replaced.
		tAssistantRepo.Clear();
		tAssistantRepo.AddRange(TempAssistantRepo.ToArray());
		GameWorld.GetInstance().CleanAlreadyUsedNames();

		// 计算成就大佬
		List<SerializedAssistant> tRepo = GameWorld.GetInstance().GetAssistantFightingList();
		// The score counts stored plus fighting companions, for example 5 stored and 3 fighting
		// give 8.
		Achievement.GetInstance().SetMaxAchievementScore(EAchievermentType.LARGE_CORPORATION, tAssistantRepo.Count + tRepo.Count);
	}
	/// <summary>
	/// 计算出售佣兵总价格
	/// </summary>
	public int SellSettleAssistant()
	{
		int price = 0;
		for (int i = 0; i < HarvestGrid.transform.childCount; ++i) 
		{
			GameObject tGameObject = HarvestGrid.transform.GetChild (i).gameObject;
			// Each occupied harvest cell has its equipment and access removed and counts as one
			// sale.
			if (tGameObject.name.Equals("Item")) 
			{
				SerializedAssistant assistant = tGameObject.GetComponent<StroageItemManage>().Avatar;
				GoodBuy.Unequip (assistant);
				GoodBuy.UnAccess (assistant);
				price ++;
			}
		}
		// Every companion sells at the same rate, for example 3 sold at 20 each give 60.
		price *= GameWorld.GetInstance ().CreatureParam.GetDismissMoney (1, 0);
		return price;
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
