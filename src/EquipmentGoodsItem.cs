/*
 * One row in the equipment list: Init binds either a weapon record or an accessory/hat type to the
 * row, and OnClick hands the row to EquipmentListManage to be highlighted.
 */
using UnityEngine;

public class EquipmentGoodsItem : EquipBaseItem
{
    public UISprite Icon;
    public UILabel AccesNum;//当时配饰时显示的数量
    //武器相关数值保存在EquipSaveData类的对象里．

    void Start()
    {
    }

    //初始化武器
    public void Init(EquipSaveData equip)
    {
        AccesNum.gameObject.SetActive(false);
        EquipObj = equip;

        Type = equip.mType;
        Icon.spriteName = equip.mType.ToString().ToUpper();
    }

    //初始化配饰或帽子
    public void Init(EqType accessType)
    {
        AccesNum.gameObject.SetActive(true);
        Type = accessType;
        Icon.spriteName = (GameWorld.GetIcon(accessType));

        RefreshAccessory();

        // A null EquipObj is how SetEquipmentHighLight and Disassemble tell this row is an
        // accessory or hat rather than a weapon.
        EquipObj = null;
    }

    public void RefreshAccessory()
    {
        int accessNum = Economic.GetInstance().GetAccessoryNum(Type);
        // Rows whose stock count is zero or less deactivate themselves, which takes them out of
        // the list.
        if (accessNum > 0)
        {
            gameObject.SetActive(true);
            AccesNum.text = LocalizationManager.GetInstance().GetString("LOC_Have_ID") + Economic.GetInstance().GetAccessoryNum(Type);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        EquipmentListManage.GetInstance().SetEquipmentHighLight(this);
    }
}
