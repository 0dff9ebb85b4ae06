/*
 * Lifts a creature on a ballistic arc and brings it down again, keeping the phase in
 * mFloatingState and the vertical speed in floatSpeed. UP climbs against gravity, TOP_KEEP holds
 * at the configured height and DOWN falls back to ground level. KEEP pauses mid-air for the be-hit
 * time. Landing hands over to the get-down state.
 */
using UnityEngine;

public class CreatureFloatingState : CreatureState
{
    public CreatureFloatingState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.FLOATING);
        creature.mFloatingState = FloatingState.UP;

        // The launch distance is measured from the current root height, so a creature relaunched
        // mid-air still peaks at the Up height.
        float maxY = GameWorld.GetInstance().CreatureParam.FightFloating.Up - creature.RootTransform.localPosition.y;
        creature.floatSpeed = calculateFloatingBeginSpeed(maxY);       
    }

    public override void Update(Creature creature)
    {
        // A frozen buff pauses the arc where it is.
        if (creature.mBuffController.GetBuff(EBuffType.Frozen) != null)
        {
            return;
        }

        Transform rootTransform = creature.RootTransform;

        switch (creature.mFloatingState)
        {
            case FloatingState.UP:
                rootTransform.localPosition += new Vector3(0, creature.floatSpeed, 0) * Time.deltaTime;
                creature.floatSpeed -= GameWorld.GetInstance().CreatureParam.FightFloating.Gravity * Time.deltaTime;

                // Either overshooting Up or running out of speed ends the climb. The height is
                // then snapped to Up so frame steps leave no small error.
                if (rootTransform.localPosition.y > GameWorld.GetInstance().CreatureParam.FightFloating.Up || creature.floatSpeed <= 0)
                {
                    creature.mFloatingState = FloatingState.TOP_KEEP;
                    creature.floatingTime = Time.time;
                    //最终位置强制为天空位置
                    rootTransform.localPosition = new Vector3(rootTransform.localPosition.x, GameWorld.GetInstance().CreatureParam.FightFloating.Up, rootTransform.localPosition.z);
                    //速度重置
                    creature.floatSpeed = 0;
                }
                break;
            case FloatingState.TOP_KEEP:
                if (Time.time - creature.floatingTime > GameWorld.GetInstance().CreatureParam.FightFloating.TimeInTop)
                {
                    creature.mFloatingState = FloatingState.DOWN;
                }
                break;
            case FloatingState.DOWN:
                // floatSpeed starts at zero here and grows more negative each update, so the fall
                // speeds up.
                rootTransform.localPosition += new Vector3(0, creature.floatSpeed, 0) * Time.deltaTime;
                creature.floatSpeed -= GameWorld.GetInstance().CreatureParam.FightFloating.Gravity * Time.deltaTime;
                if (rootTransform.localPosition.y < 0)
                {
                    creature.mFloatingState = FloatingState.NONE;

                    //最终位置强制为原始位置
                    rootTransform.localPosition = Vector3.zero;

                    creature.StartGetDown();

                }
                break;
            case FloatingState.KEEP:
                if (Time.time - creature.floatingTime > GameWorld.GetInstance().CreatureParam.FightFloating.TimeBeHit)
                {
                    // Leftover upward speed resumes the climb; otherwise the creature falls.
                    if (creature.floatSpeed <= 0)
                    {
                        creature.mFloatingState = FloatingState.DOWN;
                    }
                    else
                    {
                        creature.mFloatingState = FloatingState.UP;
                    }
                }
                break;


        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        creature.mFloatingState = FloatingState.NONE;

        // Entering frozen or re-entering floating keeps the raised height; any other next state
        // puts the root back on the ground.
        if (NextState == Creature.FROZEN_STATE || NextState == this)
        {

        }
        else
        {
            creature.RootTransform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Returns the launch speed that gravity brings to zero after the given distance, sqrt(2 * d *
    /// g). For distance 2 and gravity 8 this is sqrt(32), about 5.66.
    /// </summary>
    public static float calculateFloatingBeginSpeed(float distance)
    {
        return Mathf.Sqrt(2 * distance * GameWorld.GetInstance().CreatureParam.FightFloating.Gravity);
    }
}
