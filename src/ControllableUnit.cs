/*
 * Abstract GameUnit base tagged as a controllable item with a settable controllable type; Destroy
 * returns its scene object to the pool.
 */
using UnityEngine;

public abstract class ControllableUnit : GameUnit
{
    public EControllableType ControllableType { get; set; }

    public ControllableUnit()
    {
        GameUnitType = EGameUnitType.CONTROLLABLE_ITEM;
    }

    //接口已废弃
    public virtual void Destroy()
    {
        ObjectPool.sGetInstance().Deallocate(entityObject);
    }

    //功能已废弃
    public virtual void Loop(float deltaTime)
    {
    }
}
