/*
 * Decodes a bomb hit from the server and applies it to the bomb with that id, when the slot
 * manager and the bomb both exist.
 */
using UnityEngine;

public class BombOnHitResponse : Response
{
    protected byte mId;
    protected Vector3 mHitForce;

    public BombOnHitResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);

        mId = bb.ReadByte();
        short hitForceX = bb.ReadShort();
        short hitForceY = bb.ReadShort();
        short hitForceZ = bb.ReadShort();

        // Force components travel as shorts in tenths of a unit, so a wire value of 25 becomes
        // 2.5f.
        mHitForce = new Vector3(
            hitForceX * 0.1f,
            hitForceY * 0.1f,
            hitForceZ * 0.1f
        );
    }

    public override void ProcessLogic()
    {
        if (BombSlotManager.sInstance != null)
        {
            Bomb bomb = BombSlotManager.sInstance.GetBombById(mId);
            if (bomb != null)
            {
                DamageProperty dp = DamageProperty.ShareProperty();
                dp.hitForce = mHitForce;
                dp.IsCritical = false;


                // No hitter is passed, since the message carries only the bomb id and force.
                bomb.OnHit(null, dp);
            }
        }
    }
}
