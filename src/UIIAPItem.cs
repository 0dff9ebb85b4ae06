/*
 * Fills one purchasable item tile. SetGoodPrice writes the quantity and price labels, and SetId
 * picks the icon sprite and keeps the id for GetId. Both branch on m_item, so it must be set
 * before either is called.
 */
using APS;
using UnityEngine;

public class UIIAPItem : MonoBehaviour
{
  public IAPItemType m_item;
  public UILabel     m_GoodsLabel;
    public UILabel     m_PriceLabel;
    public UISprite    m_GoodSprite;
  private int        m_goods;
  private float      m_price;
  /// <summary>
  /// Stays -1 until SetId runs.
  /// </summary>
  private int        m_id = -1;

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  public void SetGoodPrice(int good, float price)
  {
    m_goods = good;
    m_price = price;
    m_GoodsLabel.text = "x" + m_goods;

    if (m_item == IAPItemType.ExchangeMirthril)
    {
        // Mithril exchanges show two decimals, so a price of 4.5 shows as 4.50.
        m_PriceLabel.text = string.Format("{0:F2}",m_price);
    }
    else
    {
        m_PriceLabel.text = string.Empty + m_price;
    }
  }

  public void SetId(int id)
  {
      m_id = id;
      if (m_item == IAPItemType.ExchangeMirthril)
      {
          // The sprite suffix counts from one, so id 0 gives mithril_01.
          m_GoodSprite.spriteName = "mithril_0" + (id+1);
      }
      else if (m_item == IAPItemType.ExchangeOre)
      {
          m_GoodSprite.spriteName = "ore_0" + (id + 1);
      }
      else if (m_item == IAPItemType.ExchangeCoin)
      {
          m_GoodSprite.spriteName = "gold_0" + (id + 1); ;
      }
      m_GoodSprite.MakePixelPerfect();
  }

  public int GetId()
  {
      return m_id;
  }
}
