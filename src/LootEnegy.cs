/*
 * Pickup that restores the team by a percentage given at init, plays the pickup sound and adds the
 * drop sound on Stop.
 */
using UnityEngine;

public class LootEnegy : LootScript
{
    float mPercent;

    public LootEnegy()
    {
        lootType = LootType.Enegy;
    }

    protected override void Update()
    {        
        base.Update();
    }

    protected override void Do()
    {        
        GameWorld.GetInstance().TeamRestore(mPercent);
        base.Do();
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_pickup,this.transform.position);
    }

    public override void init(Vector3 pos, float percent, int size = 10)
    {
        // Kept here because Do later passes it to TeamRestore, while the base class only receives
        // it as a generic amount.
        mPercent = percent;
        base.init(pos, percent, size);
    }

    public override void Stop()
    {
        base.Stop();
        AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_drop_item, this.transform.position);
    }
}
