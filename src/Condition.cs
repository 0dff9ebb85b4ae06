/*
 * Links one state node of a creature's behavior graph to its next node and supplies the stock
 * checks those links are built from. IsTriggered passes only when every base check in
 * mBaseConditionList passes. ActivateNextState then either switches the creature to a
 * ConditionState's state or hands a ConditionMessage's message to the creature. The static
 * predicates read a Creature's target, positions, params and timers.
 */
using UnityEngine;

using System.Collections.Generic;
public class Condition : GraphNode
{
    // 指针域
    public GraphNode mNextNode;

    // 数据域
    public List<BaseCompareCondition> mBaseConditionList = new List<BaseCompareCondition>();

    public Condition()
    {
        Type = EGraphNodeType.CONDITION;
    }

    #region 先定义常用的通用条件判断，不需要参数表示精灵对象，比较时直接使用
    /// <summary>
    /// With no target this and each range check below return false, so an In check and its Out
    /// check are both false then. Example: positions 3 units apart give dis 9, and with
    /// FOLLOW_RANGE_SQR at 16 the result is false.
    /// </summary>
    public static bool OutFollowRange(Creature creature)
    {
        if (creature.Target != null)
        {
            float dis = Vector3.SqrMagnitude(creature.GetPosition() - creature.Target.GetPosition());
            float followRangeSqr = creature.GetParam(EParamName.FOLLOW_RANGE_SQR);
            return dis > followRangeSqr;
        }

        return false;
    }

    public static bool InAttackRange(Creature creature)
    {
        if (creature.Target != null)
        {

            return creature.DistanceToSqr(creature.Target) < creature.GetParam(EParamName.ATTACK_RANGE_SQR);
        }

        return false;
    }


    public static bool InLessAttackRange(Creature creature)
    {
        if (creature.Target != null)
        {

            // The 0.8 scales the squared range, so the radius shrinks by about 0.894, not 0.8.
            // ATTACK_RANGE_SQR 25 (radius 5) gives a threshold of 20, which is a radius near 4.47.
            return creature.DistanceToSqr(creature.Target) < creature.GetParam(EParamName.ATTACK_RANGE_SQR) * 0.8;
        }

        return false;
    }

    public static bool OutAttackRange(Creature creature)
    {
        if (creature.Target != null)
        {

            // Both comparisons are strict, so at exactly the attack range InAttackRange and
            // OutAttackRange are both false.
            return creature.DistanceToSqr(creature.Target) > creature.GetParam(EParamName.ATTACK_RANGE_SQR);
        }

        return false;
    }

    public static bool InMeleeAttackRange(Creature creature)
    {
        if (creature.Target != null)
        {
            return creature.DistanceToSqr(creature.Target) < creature.GetParam(EParamName.MELEE_ATTACK_RANGE_SQR);
        }

        return false;
    }

    public static bool OutMeleeAttackRange(Creature creature)
    {
        if (creature.Target != null)
        {
            return creature.DistanceToSqr(creature.Target) > creature.GetParam(EParamName.MELEE_ATTACK_RANGE_SQR);
        }

        return false;
    }

    public static bool InDetectRange(Creature creature)
    {
        if (creature.Target != null)
        {

            return Vector3.SqrMagnitude(creature.GetTransform().position - creature.Target.GetPosition()) < creature.GetParam(EParamName.DETECT_RANGE_SQR);
        }

        return false;
    }


    public static bool IsAttackIntervalTimeOut(Creature creature)
    {
        return creature.IsAttackIntervalTimeOut();
    }

    public static bool IsTargetNull(Creature creature)
    {
        return (creature.Target == null);
    }

    /// <summary>
    /// Passes once CurrentAnimTime is above 0.9, ahead of IsAnimRealFinish, which needs it above 1.
    /// </summary>
    public static bool IsAnimFinish(Creature creature)
    {
        return creature.CurrentAnimTime > 0.9f;
    }

    public static bool IsAnimRealFinish(Creature creature)
    {
        return creature.CurrentAnimTime > 1;
    }

    public static bool IsFinishMarkMove(Creature creature)
    {
        // Requires the creature's ThrowStoneAttack skill to be a ThrowStoneSkill. Otherwise the as
        // cast gives null, and reading MarkMoveTime then throws.
        ThrowStoneSkill NormalSkill = creature.GetSkill(ESkillType.ThrowStoneAttack) as ThrowStoneSkill;
        float passTime = Time.time - creature.StateStartTime;
        return passTime > NormalSkill.MarkMoveTime;
    }

    public static bool IsBulletInvalid(Creature creature)
    {
        return !creature.Bullet.GetObject().activeSelf;
    }

    public static bool IsLoseStunHPorTimeUp(Creature creature)
    {
        return creature.IsLoseStunHPorTimeUp();
    }

    public static bool IsStatePassTime(Creature creature, float time)
    {
        // Example: StateStartTime 10 and Time.time 12.5 give passTime 2.5, so a time of 2 passes
        // and a time of 3 does not. The stun and frozen checks below work the same way with their
        // own limits.
        float passTime = Time.time - creature.StateStartTime;
        return passTime > time;
    }

    public static bool IsStunTimePass(Creature creature)
    {
        float passTime = Time.time - creature.StateStartTime;
        return passTime > creature.mStunTime;
    }

    public static bool IsFrozenTimePass(Creature creature)
    {
        float passTime = Time.time - creature.StateStartTime;
        return passTime > creature.FrozenTime;
    }

    public static bool IsReachTargetPosition(Creature creature)
    {
        // 0.25 is a squared distance, so the creature counts as arrived within 0.5 units of
        // TargetPosition, edge included.
        return ((creature.GetPosition() - creature.TargetPosition).sqrMagnitude <= 0.25f);
    }
    #endregion

    #region 增加基础条件判断检查项
    public void AddBaseCondition(BaseCompareCondition baseCondition)
    {
        mBaseConditionList.Add(baseCondition);
    }
    #endregion

    #region 是否满足条件
    public bool IsTriggered(Creature creature)
    {
        // Stops at the first failing check, so later checks are not evaluated. An empty list
        // returns true, which makes a Condition with no checks an unconditional link.
        for (int i = 0; i < mBaseConditionList.Count; ++i)
        {
            if (!mBaseConditionList[i].IsTriggered(creature))
            {
                return false;
            }
        }

        return true;
    }
    #endregion

    #region 激活条件达成之后，切换到下一状态
    public bool ActivateNextState(Creature creature)
    {
        // mNextNode must be set before this runs. The return value tells ConditionState.Update
        // whether to stop scanning its remaining links, and any other node type returns false.
        if (mNextNode.Type == EGraphNodeType.CONDITION_STATE)
        {

            ConditionState conditionState = (ConditionState)mNextNode;
            creature.mConditionState = conditionState;
            creature.SetState(conditionState.mState, false, EActState.NONE);
            return true;
        }
        else if (mNextNode.Type == EGraphNodeType.CONDITION_MESSAGE)
        {
            ConditionMessage conditionMessage = (ConditionMessage)mNextNode;
            // 每次发送消息后就要处理，并返回结果
            return creature.HandleMessage(conditionMessage.mMessage);
        }

        return false;
    }


    #endregion

}
