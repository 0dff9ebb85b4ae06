/*
 * Shop entry for a buff drug priced in mithril; Init must be called before the object is enabled
 * because OnEnable reads PropertyObj.
 */
using UnityEngine;

public class BuffDrugItemManage : GoodsItemManage
{
    protected BuffDrugProperty PropertyObj;
    public BuffDrugProperty GetPropertyObj()
    {
        return PropertyObj;
    }

    public void Init(BuffDrugProperty property)
    {
        PropertyObj = property;
        Mithril = PropertyObj.mithril;
    }
    #region UnityApi

    void OnEnable()
    {
        refreshPriceColor();
        int buffLevel = CreatureParameter.GetInstance().GetLevel(PropertyObj.type, PropertyObj.hour);
        int b = (int)PropertyObj.type;
        b++;
        // The type is shifted by one, so type 0 at buff level 2 gives the sprite "buff1_2".
        Icon.spriteName = "buff" + b + "_" + buffLevel;
        GameWorld.GetInstance().WorldEconomic.CanBuy += PriceColor;
    }

    #endregion
}
