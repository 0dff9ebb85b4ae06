/*
 * Pickup that adds one conversion potion to the player's scene count and shows a HUD notice that
 * slides and fades in.
 */
using UnityEngine;

public class LootConvertionPotion : LootScript
{
    public LootConvertionPotion()
    {
        lootType = LootType.ConversionPotion;
    }

    protected override void Do()
    {
        LocalPlayer.GetInstance().ConvertionPotionInScene += 1;

        string tip = "+ " + LocalizationManager.GetInstance().GetString("BOTTLE_TRANSFORM");

        InGameHUD.GetInstance().ConvertionPortion.SetActive(true);
        InGameHUD.GetInstance().ConvertionPortion.GetComponentInChildren<UILabel>().text = tip;        

        TweenPosition pos = InGameHUD.GetInstance().ConvertionPortion.GetComponent<TweenPosition>();
        // Resetting before Play restarts both tweens from their beginning, so each pickup replays
        // the notice.
        pos.Reset();
        pos.Play(true);

        TweenAlpha alpha = InGameHUD.GetInstance().ConvertionPortion.GetComponent<TweenAlpha>();
        alpha.Reset();
        alpha.Play(true);

        // base.Do runs after the count and the HUD are updated, and the pickup sound plays after
        // it.
        base.Do();
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_pickup, this.transform.position);
    }

    public override void init(Vector3 pos, float amount, int size = 10)
    {
        base.init(pos, amount, size);
    }

    /// <summary>
    /// Adds the item-drop sound to the base behaviour.
    /// </summary>
    public override void Stop()
    {
        base.Stop();
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_drop_item, this.transform.position);
    }
}
