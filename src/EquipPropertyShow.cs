/*
 * Fills the equipment detail panel for one selected item in one of three modes: accessory, hat or
 * weapon. Every mode sets the localized title and text, sets the icon through RefreshEquipIcon and
 * configures the sell/disassemble button. Only the hat mode shows a 3D model under HatPosition,
 * and Update spins that model while it is active. The weapon mode also fills in requirements,
 * skill and stars, and lists the positive stat bonuses through SetLabel and its recursive helper
 * Calculate.
 */
using UnityEngine;

public class EquipPropertyShow : MonoBehaviour {

    /// <summary>
    /// Stat rows, filled in order from index 0 by Calculate; rows after the last positive stat are
    /// hidden by SetLabel.
    /// </summary>
    public UILabel[] Label;

    /// <summary>
    /// Not set in the Inspector: Awake takes the name label of the team-compare panel, so every
    /// Refresh call writes its title into that shared label.
    /// </summary>
    [System.NonSerialized]
    public UILabel Title;
    public UILabel Detail;

    public UILabel Required;
    public UISprite Icon;

    public GameObject[] Stars;

    public SkillIconManage mSkillIconManage;

    public GameObject SellButton;
    public GameObject UIUpgradeButton;//ACCESS时候UIUpgradeButton没有激活，这样就不会显示升级装备的按钮

    //放帽子
    public Transform HatPosition;


    private void Awake()
    {
        Title = PageSwitch.GetInstance().TeamCompare.Name;
    }

    private void Update()
    {
        // Turns the hat model 60 degrees per second about Y while the hat mode is shown; for
        // example, a 30 ms frame adds 1.8 degrees.
        if (HatPosition.gameObject.activeSelf)
        {
            HatPosition.Rotate(0, 60 * Time.deltaTime, 0);
        }
    }

    private void RefreshEquipIcon(EqType meqType)
    {
        // Hats are shown as a 3D model by RefreshHat, so their flat icon is hidden; the sprite
        // name is still set in both cases.
        if (GameWorld.IsHat(meqType))
        {
            Icon.gameObject.SetActive(false);
        }
        else
        {
            Icon.gameObject.SetActive(true);
        }
        Icon.spriteName = GameWorld.GetIcon(meqType);
    }

    public void RefreshAccess(EqType meqType)
    {
        UIUpgradeButton.SetActive(false);

        // Makes sure the sell button is on, then relabels it only if its parents are active too,
        // because activeInHierarchy can stay false after SetActive(true).
        if (!SellButton.activeSelf)
        {
            SellButton.SetActive(true);
        }
        if (SellButton.activeInHierarchy)
        {
            SellButton.GetComponentInChildren<UILabel>().text = LocalizationManager.GetInstance().GetString("BUTTON_SELL");
        }

        // Keys are built from the enum name, as in ACCESSORIES_<name>_TITLE; the hat keys below
        // use the upper-cased name instead.
        Title.text = LocalizationManager.GetInstance().GetString("ACCESSORIES_" + meqType.ToString() + "_TITLE");
        Detail.text = LocalizationManager.GetInstance().GetString("ACCESSORIES_" + meqType.ToString() + "_DETAIL");

        RefreshEquipIcon(meqType);

        HatPosition.gameObject.SetActive(false);
    }

    public void RefreshHat(EqType type)
    {
        UIUpgradeButton.SetActive(false);

        if (!SellButton.activeSelf)
        {
            SellButton.SetActive(true);
        }
        if (SellButton.activeInHierarchy)
        {
            SellButton.GetComponentInChildren<UILabel>().text = LocalizationManager.GetInstance().GetString("BUTTON_SELL");
        }

        Title.text = LocalizationManager.GetInstance().GetString("HAT_" + type.ToString().ToUpper() + "_TITLE");
        Detail.text = LocalizationManager.GetInstance().GetString("HAT_" + type.ToString().ToUpper() + "_DETAIL");

        RefreshEquipIcon(type);

        HatPosition.gameObject.SetActive(true);

        // Resets the rotation that Update accumulates, so each newly shown hat starts from the
        // same heading.
        HatPosition.transform.localRotation = Quaternion.Euler(0, 180, 0);
        // Returns any hat models already under HatPosition to the pool before taking a new one
        // from the path built from the type name.
        for (int i = 0; i < HatPosition.childCount; i++)
        {
            ObjectPool.sGetInstance().Deallocate(HatPosition.GetChild(i).gameObject);
        }
        GameObject g = ObjectPool.sGetInstance().Allocate("Shopitems/Hat/" + type.ToString(), false);
        g.transform.parent = HatPosition.transform;
        // Puts the model on the same layer as HatPosition, so it is drawn the same way as the rest
        // of the panel.
        NGUITools.SetLayer(g, HatPosition.gameObject.layer);
        Transform Hat = g.transform;
        Hat.localPosition = Vector3.zero;
        // Models with child objects keep their own rotation; models with no children are tipped
        // 270 degrees about X.
        if (Hat.childCount > 0)
        {
            Hat.localRotation = Quaternion.identity;
        }
        else
        {
            Hat.localRotation = Quaternion.Euler(270, 0, 0);
        }
        Hat.localScale = Vector3.one;
    }

    public void RefreshWeapon(EquipSaveData Equip)
    {
        if (!UIUpgradeButton.activeSelf)
        {
            UIUpgradeButton.SetActive(true);
        }

        // An item highlighted through the creature slot surface gets no sell button; any other
        // weapon gets the button on and labelled BUTTON_Disassemble.
        if (EquipmentListManage.GetInstance().EquipmentHighLight is ZombieDragDropSurface)
        {
            SellButton.SetActive(false);
        }
        else
        {
            if (!SellButton.activeSelf)
            {
                SellButton.SetActive(true);
            }
        }

        if (SellButton.activeInHierarchy)
        {
            SellButton.GetComponentInChildren<UILabel>().text = LocalizationManager.GetInstance().GetString("BUTTON_Disassemble");
        }

        EqProperty eqProperty = EqProperty.sGetEquipProperty(Equip);

        Title.text = LocalizationManager.GetInstance().GetString("WEAPON_" + Equip.mType.ToString() + "_TITLE");

        Required.text = LocalizationManager.GetInstance().GetString("LOC_REQUIRED") + ": "
                        + LocalizationManager.GetInstance().GetString(ZombieUITool.ECreatureTypeOfWeapon(Equip.mType)) + "LV" + Equip.level;

        RefreshEquipIcon(Equip.mType);

        mSkillIconManage.SetSkill(Equip.skill, Equip.mType);

        // Bonuses are truncated to int and packed in HP, ATK, DEF order to match viewString in
        // Calculate; for example, 12.7 becomes 12.
        float hpPlus = Equip.GetParam(Property.mBaseHp);
        float atkPlus = Equip.GetParam(Property.mBaseAtk);
        float defPlus = Equip.GetParam(Property.mBaseDef);

        int[] p = new int[3] { (int)hpPlus, (int)atkPlus, (int)defPlus };

        // Turns every star off first, then turns on the first Equip.stars of them; with stars = 2,
        // only Stars[0] and Stars[1] show.
        foreach (GameObject s in Stars)
        {
            s.SetActive(false);
        }
        for (int v = 0; v < Equip.stars; v++)
        {
            Stars[v].SetActive(true);
        }

        SetLabel(p);

        HatPosition.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the positive stats, packed upward. For example, p = {0, 12, 5} puts ATK 12 in
    /// Label[0] and DEF 5 in Label[1], leaves labelCount at 2 and hides Label[2] onward.
    /// </summary>
    public void SetLabel(int[] p)
    {
        int labelCount = 0;
        int pCount = 0;
        Calculate(p, ref labelCount, ref pCount);
        for (int i = labelCount; i < Label.Length; i++)
        {
            Label[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each recursive step uses pCount to index p and LabelCount as the next free label. A step
    /// writes at most one label, advances pCount and recurses until pCount reaches Label.Length.
    /// </summary>
    public void Calculate(int[] p, ref int LabelCount, ref int pCount)
    {
        string[] viewString = new string[] {
                                LocalizationManager.GetInstance().GetString("LOC_HP")+"     ",
                                LocalizationManager.GetInstance().GetString("LOC_ATK")+"     ",
                                LocalizationManager.GetInstance().GetString("LOC_DEF")+"     "
                                   };
        if (pCount >= Label.Length)
            return;
        if (p[pCount] > 0)
        {
            Label[LabelCount].gameObject.SetActive(true);
            Label[LabelCount].text = viewString[pCount] + p[pCount].ToString();
            LabelCount++;
        }
        pCount++;
        Calculate(p, ref LabelCount, ref pCount);
    }
}
