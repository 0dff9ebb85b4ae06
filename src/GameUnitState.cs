/*
 * Holds per-unit state flags. When SyncLookPosition is set, it packs the unit's target position
 * into a buffer, and on the receiving side restores it and turns the transform toward the unit's
 * look position.
 */
using UnityEngine;
public class GameUnitState
{
	public bool IsAttackState = false;
    public bool SyncLookPosition = false;
    
	public bool IsInPlayingState(GameUnit unit)
	{
		bool ret = true;
		
		return unit != null && unit.InPlayingState() && unit.isCanBeHit == ret;
	}
    public BytesBuffer GetStateInfo(GameUnit gameUnit)
    {
        if (SyncLookPosition)
        {
            // Twelve bytes: one Vector3 as three 4-byte floats.
            BytesBuffer bb = new BytesBuffer(3 * 4);
            bb.AddVector3(gameUnit.TargetPosition);
            return bb;
        }
        return null;
    }
    public void LoadStateInfo(GameUnit gameUnit, BytesBuffer bb)
    {
        if (bb != null && SyncLookPosition)
        {
            Vector3 position = bb.ReadVector3();
            gameUnit.SetTargetPosition(position);
            gameUnit.GetTransform().LookAt(gameUnit.TargetLookPosition);
        }
    }
	
}
