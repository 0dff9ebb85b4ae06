/*
 * Survival-mode chest: Open registers it with the world, rolls weapon, mithril, gold and ore from
 * SurvivalData, spawns coin, ore, energy and possible potion pickups, and shows the weapon HUD
 * text. ApplyReward later turns the stored weapon and mithril rolls into rewards, so it needs Open
 * to have run first.
 */
using UnityEngine;
using System;

public class SurvivalChest : Chest {

	private SurvivalData survialData;
	private int weaponLevel;
	private int mithrilNum;
	private int goldNum;
	private int oreNum;
	private EqType weaponType;

	public SurvivalChest(
		SurvivalData survialData,
		GameObject _chestEntity)
	{
		this.survialData = survialData;

		// 预计算
		weaponLevel = -1;
		mithrilNum = 0;
		goldNum = 0;
		oreNum = 0;

		chestGameObject = _chestEntity;
	}

	// @上层调用
	public override void Open() {
		
		GameWorld.GetInstance().AddChestToList(this);

		// 预计算
		weaponLevel = survialData.GetLootWeaponLevel();
		if (weaponLevel >= 0)
		{
			
			weaponType = GetRandomWeaponType();
		}

		mithrilNum = survialData.GetLootMithril();
		goldNum = survialData.GetLootMoney();
		oreNum = survialData.GetLootOre();

		// 掉金
		if (goldNum > 0)
		{
			// Gold is split into 4 coins scattered with spread 15, e.g. 100 gold gives four coins
			// of 25.
			LootManager.GetInstance().sMoneyInChest(
				goldNum, 4, 15, chestGameObject.transform.position );
		}

		// 掉矿石
		if (oreNum > 0)
		{
			LootManager.GetInstance().sOreInChest(
				oreNum, 15, chestGameObject.transform.position );
		}

		// 掉能量
		Vector3 pos = chestGameObject.transform.position + Vector3.up;
		// Each opened chest drops one Enegy pickup one unit above the chest, whatever the rolls.
		LootManager.GetInstance().SpawnItem(LootType.Enegy, pos, null);

		// 掉变身药
		float transformLootRand = UnityEngine.Random.Range(0f, 1f);
		// TransformLoot acts as a probability from 0 to 1.
		if (transformLootRand < survialData.TransformLoot)
		{
			LootManager.GetInstance().SpawnItem(LootType.ConversionPotion,
													pos, null);
		}

		// HUD
		string weaponName = string.Empty;
		if (weaponLevel >= 0)
		{
			weaponName = LocalizationManager.GetInstance().GetString("DROP_1WEAPON");
		}

		if (mithrilNum > 0)
		{
			string mithrilName = LocalizationManager.GetInstance().GetString("DROP_MITHRIL");
			mithrilName = mithrilName.Replace("{0}", mithrilNum.ToString());
		}

		if (!string.IsNullOrEmpty(weaponName))
		{
			HUDManager.GetInstance().DisplayScreen2DText(
				chestGameObject.transform.position, weaponName, HUDManager.EScreen2DText.WEAPON);
		}
	}

	// @上层调用：宝箱对应的获得发送下层
	public override void ApplyReward() {

		// 武器
		if (weaponLevel >= 0)
		{
			// Offsets the LV1 value by weaponLevel, so level 0 gives the LV1 entry and level 2 the
			// entry two places later; each class's levels must be consecutive in EqType.
			EqType eqType = (EqType)((int)weaponType + weaponLevel);
			EquipSaveData equip = GoodBuy.ObtainEquip(eqType);

			// 消耗品
			GameWorld.GetInstance().GainsFromChest.Add(equip);
		}

		// 秘银
		if (mithrilNum > 0)
		{
			LocalPlayer.GetInstance().MithrilInScene += mithrilNum;
		}
	}

	private EqType GetRandomWeaponType () { 
		EqType[] eqArray = {EqType.SWORD_LV1, EqType.BIG_SWORD_LV1, EqType.FIST_LV1, EqType.BOW_LV1,
			EqType.GUN_LV1,EqType.POISON_GUN_LV1,EqType.WAND_LV1, EqType.BOOK_LV1, EqType.SKULL_LV1}; 
		// Integer Range excludes the max, so each of the nine types has equal odds.
		return eqArray[UnityEngine.Random.Range(0, eqArray.Length)];
	}

}
