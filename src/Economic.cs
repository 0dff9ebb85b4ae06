/*
 * Tracks the player's coin, mithril and ore plus depot counts for medicine, accessories and hats,
 * holding each number as an AntiCracking-encoded string rather than a plain int. The constructor
 * stores the new object as the static instance returned by GetInstance. Mithril is kept as two
 * running totals, gained and spent, and the usable balance is their difference. Currency setters
 * clamp to Global maxima and fire change delegates, while MyRead and MyWrite must keep one fixed
 * field order. Decrease is the spending entry point, checking balances and showing a warning popup
 * on a shortfall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Economic
{
	/// <summary>
	/// Set by the constructor, so the most recently constructed Economic wins; GetInstance returns
	/// null until one is built.
	/// </summary>
	private static Economic me;

	public Economic.IntDelegate onCoinChange;

	public Economic.IntDelegate onMithrilChange;

	public Economic.IntDelegate onOreChange;

	public Economic.VoidDelegate CanBuy;

	/// <summary>
	/// Keys are MedicinalType values cast to int and values are encoded counts, not names; sorted
	/// keys fix the order write emits entries.
	/// </summary>
	public SortedDictionary<int, string> DepotMedicineDic = new SortedDictionary<int, string>();

	/// <summary>
	/// Holds both accessory and hat counts keyed by EqType, since GetAccessoryNum and GetHatNum
	/// read this same dictionary.
	/// </summary>
	public SortedDictionary<int, string> DepotAccessoryDic = new SortedDictionary<int, string>();

	public Economic.IntDelegate onHpMedicalChange;

	private int mSlotsLimitNum;

	private int mNumInfectProps;

	/// <summary>
	/// Encoded total of mithril gained; the spendable amount is this minus costMithril.
	/// </summary>
	protected string mithril;

	protected string cash;

	protected string ore;

	/// <summary>
	/// Encoded total of mithril spent; a negative AddMithril grows this instead of lowering
	/// mithril.
	/// </summary>
	protected string costMithril;

	public float InfectUpgradeNeedTime;

	public int SlotsLimitNum
	{
		get
		{
			return this.mSlotsLimitNum;
		}
		set
		{
			this.mSlotsLimitNum = value;
		}
	}

	public int GetNumOfInfectProps
	{
		get
		{
			return this.mNumInfectProps;
		}
		set
		{
			this.mNumInfectProps = value;
		}
	}

	public int TotalCoin
	{
		get
		{
			return this.GetCash();
		}
	}

	public int TotalMithril
	{
		get
		{
			int num = this.GetMithril();
			int num2 = this.GetCostMithril();
			// Example: 500 gained and 120 spent gives 380 available.
			return num - num2;
		}
	}

	public int TotalOre
	{
		get
		{
			return this.GetOre();
		}
	}

	public Economic()
	{
		Economic.me = this;
	}

	public static Economic GetInstance()
	{
		return Economic.me;
	}

	public void MyRead(BinaryReader br)
	{
		this.read(br);
	}

	public void MyWrite(BinaryWriter bw)
	{
		this.write(bw);
	}

	private void read(BinaryReader br)
	{
		// Field order must mirror write: cash, mithril, ore, slot limit, infect prop count,
		// upgrade time as a double, medicine pairs, depot pairs, then spent mithril only for save
		// version 29 or later.
		int _cash = br.ReadInt32();
		int _mithril = br.ReadInt32();
		int _ore = br.ReadInt32();
		this.mSlotsLimitNum = br.ReadInt32();
		this.mNumInfectProps = br.ReadInt32();
		this.InfectUpgradeNeedTime = (float)br.ReadDouble();
		// Currencies go through the setters after reading, so the Global caps apply to loaded data
		// and change delegates fire with the loaded values.
		this.SetCash(_cash);
		this.SetMithril(_mithril);
		this.SetOre(_ore);
		int num = br.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			MedicinalType type = (MedicinalType)br.ReadInt32();
			int num2 = br.ReadInt32();
			this.SetMedicineNum(type, num2);
		}
		num = br.ReadInt32();
		for (int j = 0; j < num; j++)
		{
			EqType eqType = (EqType)br.ReadInt32();
			int num3 = br.ReadInt32();
			// Entries that are neither accessory nor hat are still read and then dropped, which
			// keeps the stream aligned for the fields that follow.
			if (GameWorld.IsAccessory(eqType))
			{
				this.SetAccessoryNum(eqType, num3);
			}
			else if (GameWorld.IsHat(eqType))
			{
				this.SetHatNum(eqType, num3);
			}
		}
		// Older saves lack the spent-mithril field; treating it as zero makes the whole stored
		// mithril spendable.
		if (SaveManager.CurrentVersion >= 29)
		{
			int num4 = br.ReadInt32();
			this.SetCostMithril(num4);
		}
		else
		{
			this.SetCostMithril(0);
		}
	}

	private void write(BinaryWriter bw)
	{
		bw.Write(this.TotalCoin);
		// Writes the gained total rather than TotalMithril because the spent total is written at
		// the end; writing the difference would subtract spending twice on reload.
		int value = this.GetMithril();
		bw.Write(value);
		bw.Write(this.TotalOre);
		bw.Write(this.mSlotsLimitNum);
		bw.Write(this.mNumInfectProps);
		// Recomputed at save time as Time.time minus InfectBarManage.refreshTime, so writing
		// changes this field as a side effect.
		this.InfectUpgradeNeedTime = UnityEngine.Time.time - InfectBarManage.refreshTime;
		bw.Write((double)this.InfectUpgradeNeedTime);
		bw.Write(this.DepotMedicineDic.Count);
		foreach (KeyValuePair<int, string> current in this.DepotMedicineDic)
		{
			bw.Write(current.Key);
			// Counts are decoded through the getters, so the stream holds plain ints, not encoded
			// strings.
			bw.Write(this.GetMedicineNum((MedicinalType)current.Key));
		}
		bw.Write(this.DepotAccessoryDic.Count);
		foreach (KeyValuePair<int, string> current2 in this.DepotAccessoryDic)
		{
			bw.Write(current2.Key);
			// Non-accessory entries go through GetHatNum; both getters read this dictionary, so
			// the written count is the stored one either way.
			if (GameWorld.IsAccessory((EqType)current2.Key))
			{
				bw.Write(this.GetAccessoryNum((EqType)current2.Key));
			}
			else
			{
				bw.Write(this.GetHatNum((EqType)current2.Key));
			}
		}
		int value2 = this.GetCostMithril();
		bw.Write(value2);
	}

	public bool Decrease(Cost cost, bool showPop = true)
	{
		return this.Decrease(cost.Coin, cost.Mithril, cost.Ore, showPop);
	}

	/// <summary>
	/// If any amount is negative, the balance check is skipped and all three are applied at once:
	/// negated negatives become gains, and positive amounts are deducted unchecked.
	/// </summary>
	public bool Decrease(int coin, int mithril, int ore = 0, bool showPop = true)
	{
		if (coin < 0 || mithril < 0 || ore < 0)
		{
			this.AddCash(-coin);
			this.AddMithril(-mithril);
			this.AddOre(-ore);
			if (this.CanBuy != null)
			{
				this.CanBuy();
			}
			return true;
		}
		// Example: TotalCoin 100 with coin 30 and zero mithril and ore leaves 70, so all checks
		// pass, 30 is deducted and true is returned.
		if (this.TotalCoin - coin >= 0 && this.TotalMithril - mithril >= 0 && this.TotalOre - ore >= 0)
		{
			this.AddCash(-coin);
			this.AddMithril(-mithril);
			this.AddOre(-ore);
			if (this.CanBuy != null)
			{
				this.CanBuy();
			}
			return true;
		}
		// CanBuy fires on success and on failure alike, so listeners can refresh affordability
		// after any attempt.
		if (this.CanBuy != null)
		{
			this.CanBuy();
		}
		// Only the first shortfall in coin, mithril, ore order gets a popup, each wired to
		// HUDManager's BuyMithril; showPop false or no UIMessageBox suppresses it.
		if (this.TotalCoin - coin < 0)
		{
			if (UIMessageBox.GetInstance() && showPop)
			{
				UIMessageBox.GetInstance().PopWarningManage.Show(string.Empty, "MESSAGE_NOENOUGHMONEY", new PopWarningManage.Delegate(HUDManager.GetInstance().BuyMithril));
			}
		}
		else if (this.TotalMithril - mithril < 0)
		{
			if (UIMessageBox.GetInstance() && showPop)
			{
				UIMessageBox.GetInstance().PopWarningManage.Show(string.Empty, "MESSAGE_NOENOUGHMITHRIL", new PopWarningManage.Delegate(HUDManager.GetInstance().BuyMithril));
			}
		}
		else if (this.TotalOre - ore < 0 && UIMessageBox.GetInstance() && showPop)
		{
			UIMessageBox.GetInstance().PopWarningManage.Show(string.Empty, "MESSAGE_NOENOUGHORE", new PopWarningManage.Delegate(HUDManager.GetInstance().BuyMithril));
		}
		return false;
	}

	public bool IsCanBuy(int coin, int mithril, int ore = 0)
	{
		return this.TotalCoin - coin >= 0 && this.TotalMithril - mithril >= 0 && this.TotalOre - ore >= 0;
	}

	private void OnCoinChange()
	{
		if (this.onCoinChange != null)
		{
			this.onCoinChange(this.GetCash());
		}
	}

	private void OnMithrilChange()
	{
		if (this.onMithrilChange != null)
		{
			this.onMithrilChange(this.TotalMithril);
		}
	}

	private void OnOreChange()
	{
		if (this.onOreChange != null)
		{
			this.onOreChange(this.GetOre());
		}
	}

	private void OnHpMedicalChange()
	{
		if (this.onHpMedicalChange != null)
		{
			this.onHpMedicalChange(this.GetMedicineNum(MedicinalType.BOTTLE_HP));
		}
	}

	private int GetMithril()
	{
		return AntiCracking.DecryptBufferStr(this.mithril, "no_mod");
	}

	public void SetMithril(int _mithril)
	{
		this.mithril = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_MITHRIL, _mithril), "no_mod");
		this.OnMithrilChange();
	}

	public void AddMithril(int mithrilGot)
	{
		// Positive amounts raise the gained total and negative amounts raise the spent total by
		// their magnitude; zero changes nothing.
		if (mithrilGot > 0)
		{
			this.SetMithril(Mathf.Clamp(this.GetMithril() + mithrilGot, 0, Global.MAX_MITHRIL));
		}
		else
		{
			mithrilGot = Mathf.Abs(mithrilGot);
			if (mithrilGot > 0)
			{
				this.AddCostMithril(mithrilGot);
			}
		}
	}

	private int GetCostMithril()
	{
		return AntiCracking.DecryptBufferStr(this.costMithril, "no_mod");
	}

	public void SetCostMithril(int _mithril)
	{
		this.costMithril = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_MITHRIL, _mithril), "no_mod");
		this.OnMithrilChange();
	}

	private void AddCostMithril(int mithrilGot)
	{
		this.SetCostMithril(Mathf.Clamp(this.GetCostMithril() + mithrilGot, 0, Global.MAX_MITHRIL));
	}

	public int GetCash()
	{
		return AntiCracking.DecryptBufferStr(this.cash, "no_acc");
	}

	public void SetCash(int _cash)
	{
		this.cash = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_CASH, _cash), "no_acc");
		this.OnCoinChange();
	}

	public void AddCash(int _cash)
	{
		// Only an upper cap applies here, so subtracting more coin than is held leaves a negative
		// total.
		this.SetCash(Mathf.Min(Global.MAX_CASH, this.GetCash() + _cash));
	}

	public int GetOre()
	{
		return AntiCracking.DecryptBufferStr(this.ore, "no_ore");
	}

	public void SetOre(int _ore)
	{
		this.ore = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_ORE, _ore), "no_ore");
		this.OnOreChange();
	}

	public void AddOre(int _ore)
	{
		this.SetOre(Mathf.Min(Global.MAX_ORE, this.GetOre() + _ore));
	}

	public int GetMedicineNum(MedicinalType type)
	{
		// A missing type is inserted as an encoded zero on first read, so merely querying a count
		// adds an entry that write will later save.
		if (!this.DepotMedicineDic.ContainsKey((int)type))
		{
			this.DepotMedicineDic[(int)type] = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_CONVERTION_POTION, 0), "z_z_y_s");
		}
		return AntiCracking.DecryptBufferStr(this.DepotMedicineDic[(int)type], "z_z_y_s");
	}

	public void SetMedicineNum(MedicinalType type, int num)
	{
		this.DepotMedicineDic[(int)type] = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_CONVERTION_POTION, num), "z_z_y_s");
	}

	public void ChangeMedicineNum(MedicinalType type, int num)
	{
		this.SetMedicineNum(type, Mathf.Min(Global.MAX_CONVERTION_POTION, this.GetMedicineNum(type) + num));
	}

	public int GetAccessoryNum(EqType type)
	{
		if (!this.DepotAccessoryDic.ContainsKey((int)type))
		{
			this.DepotAccessoryDic[(int)type] = AntiCracking.CryptBufferStr(0, "z_z_y_s");
		}
		return AntiCracking.DecryptBufferStr(this.DepotAccessoryDic[(int)type], "z_z_y_s");
	}

	public void SetAccessoryNum(EqType type, int num)
	{
		// Accepts hats as well, so routing a hat here or to SetHatNum stores the same value; any
		// other type is logged and not stored.
		if (GameWorld.IsAccessory(type) || GameWorld.IsHat(type))
		{
			this.DepotAccessoryDic[(int)type] = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_CONVERTION_POTION, num), "z_z_y_s");
		}
		else
		{
			Debug.LogError("type is not right.");
		}
	}

	public void ChangeAccessoryNum(EqType type, int num)
	{
		this.SetAccessoryNum(type, Mathf.Min(Global.MAX_CONVERTION_POTION, this.GetAccessoryNum(type) + num));
	}

	public int GetHatNum(EqType type)
	{
		if (!this.DepotAccessoryDic.ContainsKey((int)type))
		{
			this.DepotAccessoryDic[(int)type] = AntiCracking.CryptBufferStr(0, "z_z_y_s");
		}
		return AntiCracking.DecryptBufferStr(this.DepotAccessoryDic[(int)type], "z_z_y_s");
	}

	public void SetHatNum(EqType type, int num)
	{
		// Non-hat types are ignored without logging, unlike SetAccessoryNum.
		if (GameWorld.IsHat(type))
		{
			this.DepotAccessoryDic[(int)type] = AntiCracking.CryptBufferStr(Mathf.Min(Global.MAX_CONVERTION_POTION, num), "z_z_y_s");
		}
	}

	public void ChangeHatNum(EqType type, int num)
	{
		this.SetHatNum(type, Mathf.Min(Global.MAX_CONVERTION_POTION, this.GetHatNum(type) + num));
	}

	public void OnlineCheck(ref PlayerLoginRequest request)
	{
		// Sends both raw totals, gained and spent, rather than their difference.
		request.mithril = this.GetMithril();
		request.diffMithirl = this.GetCostMithril();
	}

	public delegate void IntDelegate(int num);

	public delegate void VoidDelegate();
}
