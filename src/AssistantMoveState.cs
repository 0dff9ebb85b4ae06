/*
 * Moves an assistant with its leader's movement input. When the leader is in a help attack and a
 * target is near, it switches to an attack or a chase instead. It falls back to the follow state
 * once the input stops. Physics stays off for the whole state and End turns it back on.
 */
using UnityEngine;

public class AssistantMoveState : CreatureState
{
    public AssistantMoveState()
        :base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.MOVE);

        //移动的时候关闭物理效果
        creature.SetPhysicsEnable(false);
    }
    public override void Update(Creature creature)
    {
        if (creature.IsLocal())
        {
            Assistant assist = creature as Assistant;
            InputController inputCtrl = assist.GetLeader().InputController;
            GameUnit target = creature.GetTarget(false);

            // Both checks compare squared distances against the squared range parameters, so no
            // square root is taken. A target inside attack range is attacked, and one only inside
            // detect range is chased.
            bool isRegroup = assist.GetLeader().IsHelpAttackState();
            if (isRegroup == true && target != null)
            {
                float dist = Vector3.SqrMagnitude(assist.GetPosition() - target.GetPosition());
                if (dist < assist.GetParam(EParamName.ATTACK_RANGE_SQR))
                {
                    assist.StartAttack();
                    return;
                }
                else if (dist < creature.GetParam(EParamName.DETECT_RANGE_SQR))
                {
                    assist.StartCatch();
                    return;
                }
            }

            if (inputCtrl.IsMoving())
            {
                assist.TurnAround(inputCtrl.MoveDirection, Time.deltaTime * assist.TurnSpeed);

                Vector3 moveDir = assist.GetTransform().forward;
                // When the assistant strays past the come-to-player distance from its follow slot,
                // the unit offset toward the slot is added to its facing, bending the path back.
                // For example, forward (0,0,1) plus offset (1,0,0) gives (1,0,1).
                Vector3 offsetDir = assist.GetFollowPosition() - assist.GetPosition();
                if (offsetDir.sqrMagnitude > FightConfig.GetInstance().ASSISTANT_COME_TO_PLAYER_DISTANCE_SQR)
                {
                    moveDir += offsetDir.normalized;
                }
                assist.Move(moveDir);
            }
            else
            {
                assist.SetState(Assistant.ASSISTANT_FOLLOW_STATE, true);
            }
        }
    }
    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature);

        //结束移动后重开物理作用
        creature.SetPhysicsEnable(true);
    }
}
