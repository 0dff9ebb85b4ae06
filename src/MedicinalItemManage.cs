/*
 * Shop entry for a medicine priced in coin or mithril from the property given to Init, which must
 * run before the object is enabled.
 */
using UnityEngine;

public class MedicinalItemManage : GoodsItemManage
{
    #region public

    protected MedicinalProperty MedicinalPropertyObj;

    #endregion
    public MedicinalProperty GetPropertyObj()
    {
        return MedicinalPropertyObj;
    }
    public void Init(MedicinalProperty property)
    {
        MedicinalPropertyObj = property;
        Coin = property.coin;
        Mithril = property.mithril;
    }

    private void SetSaveNum(int num)
    {
        SaveNum = num;
    }
    #region UnityApi
   

	void OnEnable ()
    {
        refreshPriceColor();
	    mNum.text = SaveNum.ToString();
        Icon.spriteName = MedicinalPropertyObj.type.ToString().ToUpper();
        // Setting SaveNum rewrites mNum with the owned medicine count, replacing the text written
        // above.
        SaveNum = Economic.GetInstance().GetMedicineNum(MedicinalPropertyObj.type);
        GameWorld.GetInstance().WorldEconomic.CanBuy += PriceColor;
    }

    #endregion
}
