/// <summary>
/// Shop row of an accessory, priced in coin and/or mithril from its EqProperty.
/// </summary>
public class AccessoriesItemManage : GoodsItemManage
{
    protected EqProperty PropertyObj;

    public EqProperty GetPropertyObj()
    {
        return PropertyObj;
    }

    public void Init(EqProperty property)
    {
        PropertyObj = property;
        Coin = property.coin;
        Mithril = property.mithril;
    }

    void OnEnable()
    {
        SaveNum = Economic.GetInstance().GetAccessoryNum(PropertyObj.type);
        refreshPriceColor();
        Icon.spriteName = GameWorld.GetIcon(PropertyObj.type);
        GameWorld.GetInstance().WorldEconomic.CanBuy += PriceColor;
    }
}
