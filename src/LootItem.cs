/*
 * Pickup that grants one HP bottle through medicinaLoot, plays the pickup sound and shows a green
 * "+" line with the localized bottle name.
 */
using UnityEngine;

public class LootItem : LootScript
{
    public LootItem()
    {
        lootType = LootType.Item;
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void Do()
    {
        medicinaLoot.MedicineHarvest(MedicinalType.BOTTLE_HP, 1);
        base.Do();
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_pickup,this.transform.position);
        LocalPlayer.GetInstance().AddHUDText("+" + LocalizationManager.GetInstance().GetString("DROP_BOTTLE"), HUDManager.EScreen2DText.GREEN);
    }

    public override void Stop()
    {
        base.Stop();
        // Uses the bottle drop sound, where the other pickups here use the item drop sound.
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_drop_bottle, this.transform.position);
    }


}
