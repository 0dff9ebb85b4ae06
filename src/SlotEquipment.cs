/*
 * Switches the detail area between the weapon view and the accessory/hat view, and passes the item
 * to EquipPropertyShow to fill in. Both views turn on the marker and name area and hide the
 * assistant comparison panel. The comparison panel and name area are both taken from the team
 * compare page in Awake.
 */
using UnityEngine;

public class SlotEquipment : MonoBehaviour
{
    public GameObject ShowDetail;
    public GameObject Weapon;
    public GameObject Access;

    public EquipPropertyShow mEquipPropertyShow;
    [System.NonSerialized]
    public GameObject AssistantCompare;
    [System.NonSerialized]
    public GameObject NameParent;

    //添加此函数原因为，onenable方法只能在激活的GameObject上调用
    void Awake()
    {
        AssistantCompare = PageSwitch.GetInstance().TeamCompare.ShowDetail;
        NameParent = PageSwitch.GetInstance().TeamCompare.NameParent;
    }

    /// <summary>
    /// A weapon record takes priority; with no record, a type of NONE leaves the display unchanged.
    /// </summary>
    public void Show(EquipSaveData Equip, EqType meqType)
    {
        if (Equip != null)
        {
            ShowWeapon(Equip);
        }
        else
        {
            if (meqType != EqType.NONE)
            {
                ShowAccess(meqType);
            }
        }
    }

    public void ShowAccess(EqType meqType)
    {
        if (!ShowDetail.activeSelf)
        {
            ShowDetail.SetActive(true);
        }
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        //武器隐藏，配饰显示．
        if (!Access.activeSelf)
        {
            Access.SetActive(true);
        }
        NameParent.SetActive(true);

        //武器
        Weapon.SetActive(false);

        // Accessories and hats share the Access view and differ only in which refresh fills it;
        // any other type logs an error, but the view is still switched.
        if (GameWorld.IsAccessory(meqType))
        {
            mEquipPropertyShow.RefreshAccess(meqType);
        }
        else
        {
            if (GameWorld.IsHat(meqType))
            {
                mEquipPropertyShow.RefreshHat(meqType);
            }
            else
            {
                Debug.LogError("type is wrong.");
            }
        }

        AssistantCompare.SetActive(false);
    }


    public void ShowWeapon(EquipSaveData Equip)
    {
        //ShowDetail为兔兔头顶跳动的小箭头．显示为激活时兔兔头顶跳动的指示为激活．
        ShowDetail.SetActive(true);

        gameObject.SetActive(true);
        //武器图标激活
        Access.SetActive(false);
        Weapon.SetActive(true);
        NameParent.SetActive(true);

        mEquipPropertyShow.RefreshWeapon(Equip);

        AssistantCompare.SetActive(false);
    }

    public void Hide()
    {
        //修正此种情况：进入游戏后不是按顺序触发，
        //而是继续点击了任暑主武器装备配饰帽子．
        //此时这里还没有初始化过AssistantCompare．
        //将初始化代码放到Awake()中．

        if (AssistantCompare == null)
        {
            Awake();
        }

        // Hiding turns off only the marker and the name area; the Weapon and Access views keep
        // their last state.
        ShowDetail.SetActive(false);
        NameParent.SetActive(false);
    }
}
