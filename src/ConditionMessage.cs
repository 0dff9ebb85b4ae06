/// <summary>
/// Defines a graph node that carries one EConditionMessage. Condition.ActivateNextState passes it
/// to Creature.HandleMessage when a link leads here. The static instances are ready-made message
/// nodes that graphs can point at instead of building new ones, and every graph using one shares
/// the same object.
/// </summary>
public class ConditionMessage : GraphNode
{
    public EConditionMessage mMessage;

    public ConditionMessage()
    {
        Type = EGraphNodeType.CONDITION_MESSAGE;
    }

    /// <summary>
    /// No initializer here, so mMessage keeps the enum's default value.
    /// </summary>
    public static ConditionMessage ChooseSkillMessage = new ConditionMessage();
    public static ConditionMessage TryAttackMessage = new ConditionMessage { mMessage = EConditionMessage.ETryAttack };
    public static ConditionMessage StartAttackMessage = new ConditionMessage { mMessage = EConditionMessage.EStartAttack };
    public static ConditionMessage CastSkillMessage = new ConditionMessage { mMessage = EConditionMessage.ECastSkill };
    public static ConditionMessage StartNormalAttack = new ConditionMessage { mMessage = EConditionMessage.EStartNormalAttack };
    public static ConditionMessage LeaveStunMessage = new ConditionMessage { mMessage = EConditionMessage.ELeaveStun };
    public static ConditionMessage TryTeleportMessage = new ConditionMessage { mMessage = EConditionMessage.ETryTeleport };
    public static ConditionMessage FindTargetMessage = new ConditionMessage { mMessage = EConditionMessage.EFindTarget };
    public static ConditionMessage MoveToTarget = new ConditionMessage { mMessage = EConditionMessage.EMoveToTarget };
    public static ConditionMessage MoveToPlayer = new ConditionMessage { mMessage = EConditionMessage.EMoveToPlayer };
    public static ConditionMessage ShowShadow = new ConditionMessage { mMessage = EConditionMessage.EShowShadow };
    public static ConditionMessage ResetAttackIntervalTime = new ConditionMessage { mMessage = EConditionMessage.EResetAttackIntervalTime };
}
