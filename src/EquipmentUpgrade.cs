using UnityEngine;

public class EquipmentUpgrade
{
    public static void Upgrade(EquipSaveData equip)
    {
        // Stars rise only while they are 5 or less, so this stops at 6. The cost always comes from
        // cost[0] of the level 1, 0 star property.
        if (equip.stars <= 5)
        {
            ++equip.stars;
            //扣掉生成下一个武器所需要的觉醒石。
            GameWorld.GetInstance().WorldEconomic.Decrease(0, 0, (EqProperty.sGetEquipProperty(equip.mType, 1, 0).starsModify.cost[0]), true);
        }
    }
}
