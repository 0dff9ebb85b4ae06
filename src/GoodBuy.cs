/*
 * Handles buying shop items and keeps the depot equipment list. One selected item is shared by all
 * instances. Setting it moves the highlight and opens the detail panel, and a click charges coin
 * and mithril for it. Successful buys add stock, play the trade sound and report the spend. The
 * static depot list is written and read in binary, and is filled by new, unequipped or stored
 * gear.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

//每个商品条目的代码
public class GoodBuy : MonoBehaviour 
{
	//背包武器列表
	static public List<EquipSaveData> DepotEquipList = new List<EquipSaveData>();
	/// <summary>
	/// A static field, so only one item across all shop entries is highlighted at a time.
	/// </summary>
	private static GoodsItemManage mSlected;
	
	public static GoodsItemManage Slected
	{
		get
		{
			return mSlected;
		}
		set
		{
			if( mSlected != null )
			{
				mSlected.HightLightBack .gameObject.SetActive( false ); 
			}

			mSlected = value;
			mSlected.HightLightBack .gameObject.SetActive( true );
			
			// The detail panel is shown on every assignment, even when the same item is selected
			// again.
			AccessMedDetailManage.GetInstance().Show();
		}
	}
	
	void OnClick()
	{
		BuyDeal();
	}
	
	/// <summary>
	/// Mithril is reported with category 4 and coin with category 3, both under "buy_" plus the
	/// item name. Zero amounts are not reported, so a coin-only item sends a single event.
	/// </summary>
	private void ConsumeOnEqType( string str, int mithirl, int coin ){
        if(mithirl>0){
            UMeng.Consume(4, "buy_"+str, mithirl);
        }
        if(coin>0){
            UMeng.Consume(3, "buy_"+str, coin);
        }
    }
	
	private void BuyDeal()
	{
		//扣除物品属性的金币，眯套
		if(Slected is AccessoriesItemManage && GameWorld.GetInstance().WorldEconomic.Decrease(Slected.Coin, Slected.Mithril, 0, true ))
		{
			EqType type =  ((AccessoriesItemManage)Slected).GetPropertyObj().type;
			Economic.GetInstance().ChangeAccessoryNum( type , 1 );
			// SaveNum is read back from Economic after the increment, so the entry shows the
			// stored count.
			Slected.SaveNum = Economic.GetInstance().GetAccessoryNum( ((AccessoriesItemManage)Slected).GetPropertyObj().type );
			
			AudioManager.GetInstance().PlaySound( ESoundName.sound_trade );
            ConsumeOnEqType(type.ToString(), Slected.Mithril, Slected.Coin);
		}
		else if(Slected is MedicinalItemManage && GameWorld.GetInstance().WorldEconomic.Decrease(Slected.Coin, Slected.Mithril, 0, true ))
		{
			MedicinalType type = ((MedicinalItemManage)Slected).GetPropertyObj().type;
			Economic.GetInstance().ChangeMedicineNum(type , 1 );
			Slected.SaveNum = Economic.GetInstance().GetMedicineNum( ((MedicinalItemManage)Slected).GetPropertyObj().type );
			
			AudioManager.GetInstance().PlaySound( ESoundName.sound_trade );
            ConsumeOnEqType(type.ToString(), Slected.Mithril, Slected.Coin);
		}
		else if(Slected is BuffDrugItemManage && GameWorld.GetInstance().WorldEconomic.Decrease(Slected.Coin, Slected.Mithril, 0, true ))
		{
			BuffDrugProperty drugProperty = ((BuffDrugItemManage)Slected).GetPropertyObj();
			// Hours become seconds; a 2-hour drug adds 7200.
			GameWorld.GetInstance().AddBuffTime(drugProperty.type, drugProperty.hour * 3600 );
			AudioManager.GetInstance().PlaySound( ESoundName.sound_trade );
			UIMessageBox.GetInstance().PopWarningManage.ShowTip("BUFF_CONFRIM");
			
			BuffDrugItemManage buffDrugItem = (BuffDrugItemManage)Slected;
			int level = CreatureParameter.GetInstance().GetLevel( buffDrugItem.GetPropertyObj().type, buffDrugItem.GetPropertyObj().hour );
			
			// The event name combines the buff type and the level found from its type and hours,
			// as type + "_lv" + level.
			string strBuff = drugProperty.type.ToString() + "_lv" + level;
            ConsumeOnEqType(strBuff, Slected.Mithril, Slected.Coin);
		}
		else if(Slected is HatItemManage && GameWorld.GetInstance().WorldEconomic.Decrease(Slected.Coin, Slected.Mithril, 0, true ))
		{
			EqType type = ((HatItemManage)Slected).GetPropertyObj().type;
			Economic.GetInstance().ChangeHatNum(type , 1 );
			Slected.SaveNum = Economic.GetInstance().GetHatNum( ((HatItemManage)Slected).GetPropertyObj().type );
			
			AudioManager.GetInstance().PlaySound( ESoundName.sound_trade );
            ConsumeOnEqType(type.ToString(), Slected.Mithril, Slected.Coin);
		}
		else
		{
			//失败
			AudioManager.GetInstance().PlaySound( ESoundName.sound_switchmenu );
		}
	}
	
	static public void Save( BinaryWriter bw )
    {
		// Layout: an Int32 count, then each record as EquipSaveData writes it. Load reads in the
		// same order.
		bw.Write( DepotEquipList.Count );
        foreach( EquipSaveData temp in DepotEquipList )
        {
			temp.Write( bw );
        }
    }
	
	static public void Load( BinaryReader br )
    {
		// Clearing first makes a load replace the depot rather than append to it.
		DepotEquipList.Clear();
		int count = br.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
			EquipSaveData equipData = new EquipSaveData();
			equipData.Read( br );
			DepotEquipList.Add( equipData );
        }
    }
	
	//获得一个新的装备
	public static EquipSaveData ObtainEquip( EqType type )
	{
		EquipSaveData equipSaveData = new EquipSaveData(type,1);
		// New gear starts with count 1 and a random level based on the player level with parameter
		// 2. NeedCheckEquip flags it for a later check.
		equipSaveData.SetRandomLevelWithPlayer( LocalPlayer.GetInstance().Level , 2 );
		DepotEquipList.Add( equipSaveData );
		GameApp.GetInstance().GetGlobalState().NeedCheckEquip = true;	
		return equipSaveData;
	}
	
	public static void Unequip( SerializedRole role )
	{
		EquipSaveData equipItem = new EquipSaveData();
		// The depot gets a new record filled by DeepCopy from the role's weapon, not the role's
		// own object. The role's weapon field is left as it is here.
		equipItem.DeepCopy(role.mEquipments.mWeapon);
		DepotEquipList.Add( equipItem );
	}
	
	public static void UnAccess( SerializedRole role )
	{
		// Each of the three accessory slots that isn't NONE returns one to accessory stock. The
		// slots themselves are not cleared here.
		for(int i=0;i<3;i++)
		{
			if(role.mEquipments.mAccessory[i] != EqType.NONE)
			{
				Economic.GetInstance().ChangeAccessoryNum( role.mEquipments.mAccessory[i], 1 );
			}
		}
	}
}
