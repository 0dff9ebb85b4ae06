/*
 * Coin pickup: init stores the truncated amount and gives a random tilt about x. When touched, Do
 * adds that amount to the player's scene money, scaled by the world's money multiplier plus the
 * MONEY buff, shows a HUD line, and then returns the object to the pool through base.Do.
 */
using UnityEngine;
using System;

public class LootMoney : LootScript {



	public int Amount = 10;

	/** 
    *  Start from base
    */
	public LootMoney () : base() {
        
		lootType = LootType.Money;
	}


	/** 
    *  Update from base
    */
	protected override void Update () {
            base.Update();
	}

    /**
     * Move logic
     */
    protected override void Do()
    {
        // The two terms truncate separately, e.g. Amount 10, a 1.5 multiplier and a 0.5 buff ratio
        // give 15 + 5 = 20.
        int wealthGetAmount = (int)(Amount * GameWorld.GetInstance().MoneyIncreasePercent);
        if (GameWorld.GetInstance().IsHaveBuff(EBuffDrugType.MONEY))
        {
            wealthGetAmount += (int)(Amount * CreatureParameter.BUFF_INCREASE_RATIO);
        }
		LocalPlayer.GetInstance().moneyInScene += wealthGetAmount;

        String hudText = "+" + wealthGetAmount + LocalizationManager.GetInstance().GetString("DROP_GOLD");

        LocalPlayer.GetInstance().AddHUDText(hudText, HUDManager.EScreen2DText.GOLD);
        base.Do();

        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_pickup, transform.position);
    }

	/** 
    *  Init something from base
    */
	public override void init(Vector3 pos, float amount, int size=10) {
		base.init(pos, amount, size);
        gameObject.transform.Rotate(UnityEngine.Random.value * 180, 0, 0);
        this.Amount = (int)amount;
	}

    public override void Stop()
    {
        base.Stop();
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_drop_coin, transform.position);
    }
}
