/*
 * Base shop entry that holds Coin and Mithril prices, draws the price and currency icon, and tints
 * the price background by whether the player can afford the item. On click it scrolls its panel
 * horizontally to bring the entry into view and records itself as the selected goods. Subclasses
 * add PriceColor to CanBuy in OnEnable, and OnDisable here removes it, so the two calls stay
 * paired.
 */
using UnityEngine;

public class GoodsItemManage : MonoBehaviour
{
    public UIPanel mPanel;
    protected int mSaveNum;
    public int Coin
    {
        get;
        set;
    }
    public int Mithril
    {
        get;
        set;
    }
    public virtual int SaveNum
    {
        get { return mSaveNum; }
        set
        {
            mSaveNum = value;
            // The setter also writes mNum, so mNum must be assigned before SaveNum is set.
            mNum.text = SaveNum.ToString();
        }
    }

    public UISprite HightLightBack;
    public UILabel mTitle;
    public UILabel mDescribe;
    public UILabel mNum;
    public UILabel mPrice;
    public UISprite CurrencySymbol;
    public UISprite Icon;
    public UISprite moneyBack;

    private void OnClick()
    {

        if (mPanel)
        {
            ConstrainHightLightTargetToBounds(mPanel, transform, true);
        }
        GoodBuy.Slected = this;
    }
    public void OnDisable()
    {
        GameWorld.GetInstance().WorldEconomic.CanBuy -= PriceColor;
    }
    public void PriceColor()
    {
        if (GameWorld.GetInstance().WorldEconomic.IsCanBuy(Coin,Mithril,0))
        {
            moneyBack.spriteName = "money_1";
        }
        else
        {
            moneyBack.spriteName = "money_2";
        }
    }

    public void refreshPriceColor()
    {
        PriceColor();

        // Coin takes precedence; when both prices are zero, the price label and symbol keep their
        // previous values.
        if (Coin != 0)
        {
            mPrice.text = Coin.ToString();
            CurrencySymbol.spriteName = "icon_gold";
        }
        else if (Mithril != 0)
        {
            mPrice.text = Mithril.ToString();
            CurrencySymbol.spriteName = "icon_mithril";
        }
    }
    bool ConstrainHightLightTargetToBounds(UIPanel panel, Transform target, bool immediate)
    {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, target);
        Vector3 offset = panel.CalculateConstrainOffset(bounds.min, bounds.max);
        // Only the x offset is kept, so the panel scrolls horizontally only.
        offset.y = 0.0f;
        offset.z = 0.0f;
        if (offset.sqrMagnitude > 0f)
        {
            if (immediate)
            {
                panel.gameObject.transform.localPosition += offset;
                // Moving the panel by the offset and the clip x by minus the offset keeps the
                // visible window in place while the contents slide.
                panel.clipRange = new Vector4(panel.clipRange.x - offset.x, panel.clipRange.y, panel.clipRange.z, panel.clipRange.w);
                bounds.center += offset;
                SpringPosition sp = target.GetComponent<SpringPosition>();
                if (sp != null) sp.enabled = false;
            }
            else
            {
                SpringPosition sp = SpringPosition.Begin(panel.gameObject,
                    panel.gameObject.transform.localPosition + offset, 13f);
                sp.ignoreTimeScale = true;
                sp.worldSpace = false;
            }

            return true;
        }
        return false;
    }
}
