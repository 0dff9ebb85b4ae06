using UnityEngine;

public class EquipmentUpgrade
{
    public static void Upgrade(EquipSaveData equip)
    {
        // Stars rise up to STARS_MAX (the star tables hold one entry per star). The cost always
        // comes from cost[0] of the level 1, 0 star property.
        if (equip.stars < EqStarsProperty.STARS_MAX)
        {
            ++equip.stars;
            //扣掉生成下一个武器所需要的觉醒石。
            GameWorld.GetInstance().WorldEconomic.Decrease(0, 0, (EqProperty.sGetEquipProperty(equip.mType, 1, 0).starsModify.cost[0]), true);
        }
    }
}
