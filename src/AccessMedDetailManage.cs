/*
 * Fills a shop detail panel for whatever item GoodBuy.Slected currently holds. Show casts that
 * selection to four item types in a fixed order. The first cast that succeeds decides the
 * localization key prefix. It also decides whether the panel shows a flat sprite icon or a 3D hat
 * model. Start registers the instance that GetInstance returns, so a caller that asks before Start
 * gets null. Update spins the hat holder for as long as it is active.
 */
using UnityEngine;

public class AccessMedDetailManage : UIPageController {
    public GameObject ShowChild;
    public UISprite Icon;
    public UILabel Name;
    public UILabel Detail;
    public Transform HatPosition;
    /// <summary>
    /// Set only in Start, so if several instances exist, the one that starts last is returned.
    /// </summary>
    private static AccessMedDetailManage ME; 
    public static AccessMedDetailManage GetInstance()
    {
        return ME;
    }
	// Use this for initialization
	void Start () {
        ME = this;
	}
	
	// Update is called once per frame
	void Update () {

        if (HatPosition.gameObject.activeSelf)
        {
            // Turns 60 degrees per second about world Y, so one full turn takes 6 seconds whatever
            // the frame rate.
            HatPosition.Rotate(0, 60 * Time.deltaTime, 0, Space.World);
        }

	}
    public void Show()
    {
        ShowChild.SetActive(true);
        AccessoriesItemManage accItem;
        MedicinalItemManage medItem;
        BuffDrugItemManage buffItem;
        HatItemManage hatItem;

        // Each cast gives null unless the selection is that type, and the if/else chain below
        // takes the first non-null result in the order accessory, medicinal, buff, hat.
        accItem = GoodBuy.Slected as AccessoriesItemManage;
        medItem = GoodBuy.Slected as MedicinalItemManage;
        buffItem = GoodBuy.Slected as BuffDrugItemManage;
        hatItem = GoodBuy.Slected as HatItemManage;
        if (accItem)
        {
            Icon.gameObject.SetActive(true);
            HatPosition.gameObject.SetActive(false);
            Name.text = LocalizationManager.GetInstance().GetString("ACCESSORIES_" + accItem.GetPropertyObj().type.ToString() + "_TITLE");
            Detail.text = LocalizationManager.GetInstance().GetString("ACCESSORIES_" + accItem.GetPropertyObj().type + "_DETAIL");
            // Accessories get their icon from GameWorld.GetIcon, while medicinal items below use
            // the upper-cased type name itself as the sprite name.
            Icon.spriteName = GameWorld.GetIcon(accItem.GetPropertyObj().type);
        }
        else if (medItem)
        {
            Icon.gameObject.SetActive(true);
            HatPosition.gameObject.SetActive(false);
            Name.text = LocalizationManager.GetInstance().GetString("ITEM_" + medItem.GetPropertyObj().type.ToString() + "_TITLE");
            Detail.text = LocalizationManager.GetInstance().GetString("ITEM_" + medItem.GetPropertyObj().type + "_DETAIL");
            Icon.spriteName = medItem.GetPropertyObj().type.ToString().ToUpper();
        }
        else if (buffItem)
        {
            Icon.gameObject.SetActive(true);
            HatPosition.gameObject.SetActive(false);
            // The displayed level comes from the buff type and its duration in hours.
            int level = CreatureParameter.GetInstance().GetLevel(buffItem.GetPropertyObj().type, buffItem.GetPropertyObj().hour);
            // Sprite ids are one higher than the enum value: a type with value 0 at level 2 gives
            // the sprite name buff1_2.
            int BuffId = (int)buffItem.GetPropertyObj().type + 1;
            Name.text = LocalizationManager.GetInstance().GetString("BUFF_" + buffItem.GetPropertyObj().type.ToString() + "_TITLE") + " LV" + level.ToString();
            // The _SHOP text has a {0} placeholder, which is filled with the duration in hours.
            Detail.text = LocalizationManager.GetInstance().GetString("BUFF_" + buffItem.GetPropertyObj().type + "_SHOP").Replace("{0}", buffItem.GetPropertyObj().hour.ToString());
            Icon.spriteName = "buff" + BuffId + "_" + level;
        }
        else if (hatItem)
        {
            Icon.gameObject.SetActive(false);
            HatPosition.gameObject.SetActive(true);
            // Sets the holder back to 180 degrees about Y, so spin built up by Update does not
            // carry over from the last item shown.
            HatPosition.transform.localRotation = Quaternion.Euler(0, 180, 0); 
            // Returns earlier hat models under the holder to the pool before the new one is
            // allocated.
            for (int i = 0; i < HatPosition.childCount; i++)
            {
                ObjectPool.sGetInstance().Deallocate(HatPosition.GetChild(i).gameObject);
            }
            HatProperty hatProperty = hatItem.GetPropertyObj();

            // The resource path is built from the hat type name.
            GameObject GO = ObjectPool.sGetInstance().Allocate("Shopitems/Hat/"+ hatProperty.type.ToString(), false);
            GO.transform.parent = HatPosition.transform;
            // Gives the model and its children the holder's layer.
            NGUITools.SetLayer(GO, HatPosition.gameObject.layer);
            Transform t = GO.transform;
            t.localPosition = Vector3.zero;
            // Models that have child objects keep identity rotation, and a model with no children
            // is turned 270 degrees about X instead.
            if (t.childCount > 0)
            {
                t.localRotation = Quaternion.identity;
            }
            else
            {
                t.localRotation = Quaternion.Euler(270, 0, 0);
            }
            t.localScale = Vector3.one;

            // Hat keys upper-case the type name, unlike the accessory, medicinal and buff keys
            // above.
            Name.text = LocalizationManager.GetInstance().GetString("HAT_" + hatItem.GetPropertyObj().type.ToString().ToUpper() + "_TITLE");
            Detail.text = LocalizationManager.GetInstance().GetString("HAT_" + hatItem.GetPropertyObj().type.ToString().ToUpper() + "_DETAIL");

        }
        else
        {
            Debug.Log("type is wrong.");
        }

    }

}
