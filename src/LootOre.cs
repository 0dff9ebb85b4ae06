/*
 * Ore pickup that follows the coin flow but credits oreInScene with no world multiplier; the MONEY
 * buff still adds its share, and landing plays the item drop sound.
 */
using UnityEngine;
using System;

public class LootOre : LootScript {



    public int Amount = 10;

    /** 
    *  Start from base
    */
    public LootOre() : base()
    {

        lootType = LootType.Ore;
    }


    /** 
    *  Update from base
    */
    protected override void Update()
    {
        base.Update();
    }

    /**
     * Move logic
     */
    protected override void Do()
    {
        // Amount 10 with a 0.5 buff ratio gives 15 ore; without the buff it is exactly Amount.
        int wealthGetAmount = Amount;

        if (GameWorld.GetInstance().IsHaveBuff(EBuffDrugType.MONEY))
        {
            wealthGetAmount += (int)(Amount * CreatureParameter.BUFF_INCREASE_RATIO);
        }
        LocalPlayer.GetInstance().oreInScene += wealthGetAmount;

        String hudText = "+" + wealthGetAmount + LocalizationManager.GetInstance().GetString("DROP_ORE");

        LocalPlayer.GetInstance().AddHUDText(hudText, HUDManager.EScreen2DText.ORE);

        base.Do();

        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_pickup, transform.position);
    }

    /** 
    *  Init something from base
    */
    public override void init(Vector3 pos, float amount, int size = 10)
    {
        base.init(pos, amount, size);
        // Aligns the local x axis toward the main camera, then rolls half a turn about it; the
        // orientation is set once at spawn and not updated while it falls.
        gameObject.transform.right = UnityEngine.Camera.main.transform.position 
                                    - gameObject.transform.position;
        gameObject.transform.Rotate(180, 0, 0);
        this.Amount = (int)amount;
        
    }

    public override void Stop()
    {
        base.Stop();
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_drop_item, transform.position);
    }
}
