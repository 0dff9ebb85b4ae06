/*
 * Represents one state node of a creature's behavior graph: a CreatureState plus its outgoing
 * links, each of which is a Condition. Update runs the state's own update, then tests links in the
 * order they were added. It stops at the first triggered link whose activation returns true, so
 * earlier links win. The AddCondition helpers build a Condition and append it to the list; the
 * Condition can hold one to three ConditionDelegates, a FloatConditionDelegate with a value, a
 * SkillFinishCondition, or no check at all. mState must be set before Update is called.
 */
using System.Collections.Generic;

public class ConditionState : GraphNode
{
    public CreatureState mState;

    // 所有条件判断检查
    public List<Condition> mConditionList = new List<Condition>();

    public ConditionState()
    {
        Type = EGraphNodeType.CONDITION_STATE;
    }

    #region 设置行为状态
    public void SetState(CreatureState state)
    {
        mState = state;
    }
    #endregion

    #region 增加条件判断检查项
    public void AddCondition(Condition condition)
    {
        mConditionList.Add(condition);
    }
    #endregion



    #region 辅助接口-增加条件判断检查项

    public void AddCondition(ConditionDelegate conditionDelegate, GraphNode nextState)
    {
        Condition condition = new Condition();
        VoidCompareCondition voidCompare = new VoidCompareCondition();
        voidCompare.mDelegate = conditionDelegate;
        condition.mBaseConditionList.Add(voidCompare);
        condition.mNextNode = nextState;
        mConditionList.Add(condition);
    }

    /// <summary>
    /// Both checks must pass, and the second is skipped when the first fails, because IsTriggered
    /// stops early.
    /// </summary>
    public void AddCondition(ConditionDelegate conditonDelegate1, ConditionDelegate conditonDelegate2, GraphNode nextState)
    {
        Condition condition = new Condition();
        VoidCompareCondition voidCompare1 = new VoidCompareCondition();
        voidCompare1.mDelegate = conditonDelegate1;
        VoidCompareCondition voidCompare2 = new VoidCompareCondition();
        voidCompare2.mDelegate = conditonDelegate2;
        condition.mBaseConditionList.Add(voidCompare1);
        condition.mBaseConditionList.Add(voidCompare2);
        condition.mNextNode = nextState;
        mConditionList.Add(condition);
    }

    public void AddCondition(ConditionDelegate conditonDelegate1, ConditionDelegate conditonDelegate2, ConditionDelegate conditonDelegate3, GraphNode nextState)
    {
        Condition condition = new Condition();
        VoidCompareCondition voidCompare1 = new VoidCompareCondition();
        voidCompare1.mDelegate = conditonDelegate1;
        VoidCompareCondition voidCompare2 = new VoidCompareCondition();
        voidCompare2.mDelegate = conditonDelegate2;
        VoidCompareCondition voidCompare3 = new VoidCompareCondition();
        voidCompare3.mDelegate = conditonDelegate3;
        condition.mBaseConditionList.Add(voidCompare1);
        condition.mBaseConditionList.Add(voidCompare2);
        condition.mBaseConditionList.Add(voidCompare3);
        condition.mNextNode = nextState;
        mConditionList.Add(condition);
    }

    public void AddCondition(FloatConditionDelegate conditionDelegate, float value, GraphNode nextState)
    {
        Condition condition = new Condition();
        FloatCompareCondition floatCompare = new FloatCompareCondition();
        floatCompare.mDelegate = conditionDelegate;
        // The value is kept in mValue beside the delegate, so one delegate can serve links with
        // different limits.
        floatCompare.mValue = value;
        condition.mBaseConditionList.Add(floatCompare);
        condition.mNextNode = nextState;
        mConditionList.Add(condition);
    }

    // 特殊辅助接口-无条件直接无条件切换
    public void AddCondition(GraphNode nextState)
    {
        // With no base checks, IsTriggered is true on every update, so links added after this one
        // run only if its activation returns false.
        Condition condition = new Condition();
        condition.mNextNode = nextState;
        mConditionList.Add(condition);
    }
    #endregion

    #region 技能动画播放完成事件
    // 当前技能播放完成之后，迁移到目标结点
    public void AddConditonSkillFinish(ESkillType type, GraphNode nextState)
    {
        Condition condition = new Condition();
        SkillFinishCondition conditionSkillFinish = new SkillFinishCondition();
        conditionSkillFinish.mSkillType = type;

        condition.AddBaseCondition(conditionSkillFinish);
        condition.mNextNode = nextState;
        AddCondition(condition);
    }
    #endregion


    #region 更新
    public void Update(Creature creature)
    {
        // The state updates before any link is tested, even on the call where a link then switches
        // the creature away.
        mState.Update(creature);

        for (int i = 0; i < mConditionList.Count; ++i)
        {
            if (mConditionList[i].IsTriggered(creature))
            {
                bool res = mConditionList[i].ActivateNextState(creature);
                // A triggered link whose activation returns false, such as an unhandled message,
                // lets the loop try the next link.
                if (res)
                {
                    break;
                }
            }
        }
    }
    #endregion
}
