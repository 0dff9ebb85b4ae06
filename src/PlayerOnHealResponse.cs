/*
 * Replays a heal on the recipient unit, passing the caster (possibly null), the amount, the buffs
 * and the resulting HP.
 */
using UnityEngine;

/// <summary>
/// 辅助/主角被奶
/// </summary>
public class PlayerOnHealResponse : Response
{
    protected PlayerOnHealMsg mOnHealMsg;
    public PlayerOnHealResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        // A new message object is made on every ReadData, so ProcessLogic relies on ReadData
        // having run first.
        this.mOnHealMsg = new PlayerOnHealMsg();
        this.mOnHealMsg.Read(buffer);
    }

    public override void ProcessLogic()
    {
        GameUnit recipientPlayer = GameWorld.GetInstance().GetUnit(this.mOnHealMsg.recipient);
        if (recipientPlayer != null)
        {
            GameUnit caster = GameWorld.GetInstance().GetUnit(this.mOnHealMsg.caster);
            recipientPlayer.ReplicateOnHeal(caster, this.mOnHealMsg.addedHp, this.mOnHealMsg.buffInfos.ToArray(), this.mOnHealMsg.hp);
        }
    }
}
