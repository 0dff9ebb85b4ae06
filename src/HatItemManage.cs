/*
 * Shop entry for a hat priced in mithril. Init must run before enabling; OnEnable then shows the
 * owned accessory count and an icon named after the hat type.
 */
using UnityEngine;

public class HatItemManage : GoodsItemManage
{
    #region public

    protected HatProperty PropertyObj;

    public HatProperty GetPropertyObj()
    {
        return PropertyObj;
    }
    public void Init(HatProperty property)
    {
        PropertyObj = property;
        Mithril = PropertyObj.mithril;
    }
    #endregion

    #region UnityApi


    void OnEnable()
    {
        SaveNum = Economic.GetInstance().GetAccessoryNum(PropertyObj.type);
        refreshPriceColor();
        mNum.text = SaveNum.ToString();
        Icon.spriteName = PropertyObj.type.ToString();
        GameWorld.GetInstance().WorldEconomic.CanBuy += PriceColor;
    }



    #endregion
}
