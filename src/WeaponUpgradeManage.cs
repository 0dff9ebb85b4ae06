using UnityEngine;

/// <summary>
/// Upgrades the highlighted weapon by one star for ore and plays the upgrade effect; without
/// enough ore, Economic.Decrease shows its prompt.
/// </summary>
public class WeaponUpgradeManage : MonoBehaviour
{
    public GameObject Effect;

    public void ShowEffect()
    {
        EquipBaseItem item = EquipmentListManage.GetInstance().EquipmentHighLight;
        EquipSaveData equip = item.EquipObj;
        int cost = EqProperty.sGetEquipProperty(equip.mType, 1, 0).starsModify.cost[0];
        if (Economic.GetInstance().TotalOre < cost)
        {
            Economic.GetInstance().Decrease(0, 0, cost, true);
            return;
        }
        EquipmentUpgrade.Upgrade(equip);
        // Off then on, so the effect restarts on every upgrade.
        NGUITools.SetActive(Effect, false);
        NGUITools.SetActive(Effect, true);
        AudioManager.GetInstance().PlaySound(ESoundName.sound_weapon_upgrade);
        item.SlotEquipment.Show(equip, item.Type);
    }
}
