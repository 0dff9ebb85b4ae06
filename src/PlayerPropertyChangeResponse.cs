/*
 * Copies a remote unit's improved defense power from the message into that unit's passive skill
 * manager.
 */
using UnityEngine;

public class PlayerPropertyChangeResponse : Response
{
    private PlayerPropertyChangeMsg mPlayerPropertyChangeMsg;
    public PlayerPropertyChangeResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mPlayerPropertyChangeMsg = new PlayerPropertyChangeMsg();
        mPlayerPropertyChangeMsg.Read(buffer);
    }
    public override void ProcessLogic()
    {
        GameUnit who = GameWorld.GetInstance().GetUnit(this.mPlayerPropertyChangeMsg.who);
        // A missing unit, or a unit without a passive skill manager, causes the update to be
        // skipped.
        if (who != null && who.mPassiveSkillManager != null)
        {
            who.mPassiveSkillManager.RemoteImprovedDefensePower = this.mPlayerPropertyChangeMsg.improvedDefensePower;
        }
    }
}
