/*
 * Builds and caches, per creature type, a graph of ConditionState nodes for bosses and enemies.
 * Each node wraps a CreatureState and carries AddCondition entries that either name a target node
 * or send a ConditionMessage. InitConditionState is the entry point. The first creature of a type
 * triggers InitState, which fills mCurrentConditionInfo with an initial node and a switch table of
 * the nodes created with addToSwitchList set, then stores that info in mConditionStateDic. Later
 * creatures of the same type reuse the cached entry. CreateConditionState writes into whatever
 * mCurrentConditionInfo currently holds, so each type's graph must be built completely before the
 * next one starts.
 */
using System.Collections.Generic;

//状态机管理器
public class ConditionStateManager
{
  //本角色类型技能状态字典
  private CreatureConditionInfo mCurrentConditionInfo;

  /// <summary>
  /// Cache of finished graphs, keyed by creature type. Each InitState branch adds its entry only as
  /// its last step, after every AddCondition call, so a key that is present holds a fully wired
  /// graph. A type with no branch in InitState never gets an entry.
  /// </summary>
  public Dictionary<ECreatureType, CreatureConditionInfo> mConditionStateDic = new Dictionary<ECreatureType, CreatureConditionInfo>();

  /// <summary>
  /// Built with an object initializer that sets mState directly to the creature melee-attack state,
  /// instead of going through SetState as CreateConditionState does. No conditions are attached to
  /// it here.
  /// </summary>
  private ConditionState mCreatureMeleeAttackState = new ConditionState()
  {
    mState = Creature.MELEE_ATTACK_STATE
  };



  public ConditionStateManager()
  {

  }

  /// <summary>
  /// Shared instance, created eagerly and returned by GetInstance. The constructor is public, so a
  /// manager constructed separately keeps its own cache and builds its own graphs.
  /// </summary>
  static public ConditionStateManager me = new ConditionStateManager();

  static public ConditionStateManager GetInstance()
  {
    return me;
  }

  public void Init()
  {

  }



  /// <summary>
  /// Gives a creature the graph for its type and builds the graph first if it is absent. InitState
  /// adds nothing for a type it has no branch for, so the indexer below then throws
  /// KeyNotFoundException for that type.
  /// </summary>
  public void InitConditionState(Creature creature)
  {
    // The guard keeps InitState from running twice for one type. Its branches store with
    // Dictionary.Add, which throws ArgumentException on a key that is already present.
    if (!mConditionStateDic.ContainsKey(creature.CreatureType))
    {
      InitState(creature);
    }

    // The initial node and the switch table come from the cached entry. Every creature of this
    // type therefore starts from what was built for the first creature of that type, including any
    // values read from that first creature.
    creature.mConditionState = mConditionStateDic[creature.CreatureType].mInitState;
    creature.mStateSwitchDic = mConditionStateDic[creature.CreatureType].mStateDic;
    // Puts the creature straight into the initial node's CreatureState. For example, a KNIGHT
    // starts in KNIGHT_BORN_IDLE, a DRAGON in ENTER_STATE, and a SURVIVAL_KNIGHT in
    // BOSS_IDLE_STATE.
    creature.SetState(creature.mConditionState.mState, false);
  }

  //创建一个状态
  public ConditionState CreateConditionState(CreatureState state, bool addToSwitchList = false)
  {
    // With addToSwitchList set, the node is also entered into the switch table of
    // mCurrentConditionInfo under its CreatureState. That is why every InitState branch assigns a
    // fresh CreatureConditionInfo before its first call. If this is called with true before any
    // branch has run, the field still holds its default null and the Add below throws
    // NullReferenceException.
    ConditionState conditionState = new ConditionState();

    conditionState.SetState(state);

    // A node passed false is reachable only through AddCondition targets or as mInitState. This
    // lets one branch build several nodes with the same CreatureState while registering only one
    // of them. For example, the stone giant has three THROW_ATTACK1_STATE nodes, and only the
    // first is passed true.
    if (addToSwitchList)
    {
      mCurrentConditionInfo.mStateDic.Add(state, conditionState);
    }

    return conditionState;
  }

  /// <summary>
  /// Builds the graph for the creature's type in mCurrentConditionInfo and caches it. Every branch
  /// follows the same order: a fresh info object, node creation, condition wiring, mInitState, then
  /// the cache Add. Some branches read timing values from the creature passed in. Because the
  /// result is cached per type, those values come from the first creature of that type.
  /// </summary>
  public void InitState(Creature creature)
  {
    //创建角色的状态
    if (creature.CreatureType == ECreatureType.KNIGHT)
    {
      // A fresh info object, so this knight's switch table collects only the knight nodes passed
      // true.
      mCurrentConditionInfo = new CreatureConditionInfo();

      // KNIGHT_BORN_IDLE is passed without true, so it is not in the switch table. Nothing below
      // targets it, and it is reached only as mInitState.
      ConditionState knightBornIdleState = CreateConditionState(Knight.KNIGHT_BORN_IDLE);

      ConditionState knightBornGetupState = CreateConditionState(Knight.KNIGHT_BORN_GETUP_STATE, true);

      ConditionState knightIdleState = CreateConditionState(Creature.BOSS_IDLE_STATE, true);

      // The follow node stays out of the switch table. It is entered only from the idle node,
      // through OutFollowRange or through the three-condition entry below.
      ConditionState bossFollowState = CreateConditionState(Creature.CATCH_STATE);

      ConditionState meleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);

      ConditionState spinAttackState = CreateConditionState(Creature.SPIN_ATTACK_STATE, true);

      ConditionState throwWeaponAttackState1 = CreateConditionState(Knight.THROW_WEAPON_ATTACK1_STATE, true);

      ConditionState throwWeaponAttackState2 = CreateConditionState(Knight.THROW_WEAPON_ATTACK2_STATE, true);

      ConditionState throwWeaponAttackState3 = CreateConditionState(Knight.THROW_WEAPON_ATTACK3_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState beforeStunState = CreateConditionState(Creature.BEFORE_STUN_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState knightGetdownState = CreateConditionState(Knight.KNIGHT_GETDOWN_STATE, true);

      ConditionState knightLyingState = CreateConditionState(Knight.KNIGHT_LYING_STATE, true);

      ConditionState knightGetupState = CreateConditionState(Knight.KNIGHT_GETUP_STATE, true);

      ConditionState deadState = CreateConditionState(Knight.KNIGHT_DEAD, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      // Opening trace: the knight holds KNIGHT_BORN_IDLE until IsStatePassTime reports 5.0 passed,
      // then moves to the born getup node. When that animation ends, ResetAttackIntervalTime is
      // sent and the knight moves to its idle node.
      knightBornIdleState.AddCondition(Condition.IsStatePassTime, 5.0f, knightBornGetupState);

      // This message-only entry and the transition below share IsAnimFinish and are added in this
      // order. The same message-then-switch pairing recurs with ShowShadow on the dragons and the
      // air elementals.
      knightBornGetupState.AddCondition(Condition.IsAnimFinish, ConditionMessage.ResetAttackIntervalTime);

      knightBornGetupState.AddCondition(Condition.IsAnimFinish, knightIdleState);

      // Registered with a message and no condition, unlike the TryAttackMessage entry below, which
      // waits for IsAttackIntervalTimeOut.
      knightIdleState.AddCondition(ConditionMessage.ChooseSkillMessage);

      knightIdleState.AddCondition(Condition.OutFollowRange, bossFollowState);

      knightIdleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      // Three conditions plus a target: the attack interval is over, the target is outside melee
      // range, and the target is inside detect range, leading to follow. The OutFollowRange entry
      // above reaches the same node without any interval check.
      knightIdleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, bossFollowState);

      // Exits from the follow node: back to idle when the target is gone or once inside melee
      // range. While following, TryAttackMessage is sent on interval timeout.
      bossFollowState.AddCondition(Condition.IsTargetNull, knightIdleState);

      bossFollowState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      bossFollowState.AddCondition(Condition.InMeleeAttackRange, knightIdleState);

      // Melee attack returns to idle when its animation ends. Only the third throw-weapon node
      // gets a transition here; the first two carry no condition in this graph.
      meleeAttackState.AddCondition(Condition.IsAnimFinish, knightIdleState);

      throwWeaponAttackState3.AddCondition(Condition.IsAnimFinish, knightIdleState);

      // Hit chain: BEHIT ends into BEFORE_STUN, which ends into STUN. STUN returns to idle once
      // IsStunTimePass holds.
      beforeStunState.AddCondition(Condition.IsAnimFinish, stunState);

      behitState.AddCondition(Condition.IsAnimFinish, beforeStunState);

      // Recovery does not go straight to idle. When RECOVER ends, the knight plays SPIN_ATTACK,
      // and only the end of that animation returns it to idle.
      recoverState.AddCondition(Condition.IsAnimFinish, spinAttackState);

      spinAttackState.AddCondition(Condition.IsAnimFinish, knightIdleState);

      // When the animation is over and IsLoseStunHPorTimeUp also holds, LeaveStunMessage is sent.
      // The next entry moves to BEFORE_STUN on animation end alone, whether or not the message was
      // sent.
      knightGetupState.AddCondition(Condition.IsAnimFinish, Condition.IsLoseStunHPorTimeUp, ConditionMessage.LeaveStunMessage);

      knightGetupState.AddCondition(Condition.IsAnimFinish, beforeStunState);

      stunState.AddCondition(Condition.IsStunTimePass, knightIdleState);

      // Frozen returns to idle once IsFrozenTimePass holds. The FLOATING, GETDOWN, LYING and
      // KNIGHT_DEAD nodes get no conditions here; they exist in this graph only as switch-table
      // entries.
      frozenState.AddCondition(Condition.IsFrozenTimePass, knightIdleState);

      // The born-idle node becomes the entry point that InitConditionState hands to every knight.
      mCurrentConditionInfo.mInitState = knightBornIdleState;

      // The SURVIVAL_KNIGHT branch below builds a separate graph under its own key, so edits here
      // do not reach survival knights.
      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);

    }
    else if (creature.CreatureType == ECreatureType.STONE_GIANT)   //石巨人
    {
      // Fresh info for the stone giant. The throwState1 and throwState2 nodes use IDLE_STATE as
      // pauses between throw cycles and stay out of the switch table.
      mCurrentConditionInfo = new CreatureConditionInfo();

      // The stand node uses BOSS_IDLE_STATE but is passed false, so unlike the knight's idle it is
      // not in this type's switch table. It is reached as mInitState and through the return
      // transitions.
      ConditionState stoneGiantStandState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState throwState1 = CreateConditionState(Creature.IDLE_STATE);

      ConditionState throwState2 = CreateConditionState(Creature.IDLE_STATE);

      ConditionState stoneGiantFollowState = CreateConditionState(Creature.CATCH_STATE);

      // Only the melee node, the first THROW_ATTACK1 node and the first and last rush nodes are
      // registered. The later THROW_ATTACK1 to THROW_ATTACK3 nodes are separate objects, so each
      // throw cycle can lead to a different next step.
      ConditionState stoneGiantMeleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);

      ConditionState stoneGiantThrowState1 = CreateConditionState(Creature.THROW_ATTACK1_STATE, true);

      ConditionState stoneGiantThrowLoopState1 = CreateConditionState(Creature.THROW_ATTACK2_STATE);

      ConditionState stoneGiantThrowLoopState2 = CreateConditionState(Creature.THROW_ATTACK3_STATE);

      ConditionState stoneGiantThrowLoopState3A = CreateConditionState(Creature.THROW_ATTACK1_STATE);

      ConditionState stoneGiantThrowLoopState3B = CreateConditionState(Creature.THROW_ATTACK2_STATE);

      ConditionState stoneGiantThrowLoopState3C = CreateConditionState(Creature.THROW_ATTACK3_STATE);

      ConditionState stoneGiantThrowState3 = CreateConditionState(Creature.THROW_ATTACK1_STATE);

      ConditionState stoneGiantThrowLoopState3 = CreateConditionState(Creature.THROW_ATTACK2_STATE);

      ConditionState stoneGiantThrowState4 = CreateConditionState(Creature.THROW_ATTACK3_STATE);

      ConditionState stoneGiantRushState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState stoneGiantRushState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState stoneGiantRushState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      // Same idle and follow wiring as the knight: ChooseSkillMessage with no condition, follow on
      // OutFollowRange or on the three-condition entry, and TryAttackMessage on interval timeout.
      stoneGiantStandState.AddCondition(ConditionMessage.ChooseSkillMessage);

      stoneGiantStandState.AddCondition(Condition.OutFollowRange, stoneGiantFollowState);

      stoneGiantStandState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      stoneGiantStandState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, stoneGiantFollowState);

      stoneGiantFollowState.AddCondition(Condition.IsTargetNull, stoneGiantStandState);

      stoneGiantFollowState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      stoneGiantFollowState.AddCondition(Condition.InMeleeAttackRange, stoneGiantStandState);

      stoneGiantMeleeAttackState.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      // Throw trace: THROW_ATTACK1 ends into THROW_ATTACK2, which is held until IsFinishMarkMove.
      // THROW_ATTACK3 then ends into the first IDLE pause, held until IsBulletInvalid. Nodes 3A to
      // 3C repeat the three steps into the second pause. The last THROW1 to THROW3 run returns to
      // stand: three throws in all, with two waits between them.
      stoneGiantThrowState1.AddCondition(Condition.IsAnimFinish, stoneGiantThrowLoopState1);

      stoneGiantThrowLoopState1.AddCondition(Condition.IsFinishMarkMove, stoneGiantThrowLoopState2);

      stoneGiantThrowLoopState2.AddCondition(Condition.IsAnimFinish, throwState1);

      throwState1.AddCondition(Condition.IsBulletInvalid, stoneGiantThrowLoopState3A);

      stoneGiantThrowLoopState3A.AddCondition(Condition.IsAnimFinish, stoneGiantThrowLoopState3B);

      stoneGiantThrowLoopState3B.AddCondition(Condition.IsFinishMarkMove, stoneGiantThrowLoopState3C);

      stoneGiantThrowLoopState3C.AddCondition(Condition.IsAnimFinish, throwState2);

      throwState2.AddCondition(Condition.IsBulletInvalid, stoneGiantThrowState3);
      
      stoneGiantThrowState3.AddCondition(Condition.IsAnimFinish, stoneGiantThrowLoopState3);

      stoneGiantThrowLoopState3.AddCondition(Condition.IsFinishMarkMove, stoneGiantThrowState4);

      stoneGiantThrowState4.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      // RUSH_ATTACK1 ends into RUSH_ATTACK2, which carries no condition in this graph.
      // RUSH_ATTACK3, which is in the switch table, returns to stand when its animation ends.
      stoneGiantRushState1.AddCondition(Condition.IsAnimFinish, stoneGiantRushState2);

      stoneGiantRushState3.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      // Unlike the knight, a hit goes straight from BEHIT to STUN with no BEFORE_STUN step, and
      // RECOVER returns directly to stand instead of playing a spin attack.
      behitState.AddCondition(Condition.IsAnimFinish, stunState);

      recoverState.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      stunState.AddCondition(Condition.IsStunTimePass, stoneGiantStandState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, stoneGiantStandState);

      // Stand is both the entry node and the hub that every exit in this graph returns to.
      mCurrentConditionInfo.mInitState = stoneGiantStandState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }

    if (creature.CreatureType == ECreatureType.DRAGON)  //龙
    {
      // Dragon graph: the ground idle and follow pair match the knight's. A flying sub-graph is
      // added whose nodes return to flyIdle instead of ground idle.
      mCurrentConditionInfo = new CreatureConditionInfo();

      // ENTER_STATE and CATCH_STATE are passed false explicitly. The entry node is reached only as
      // mInitState.
      ConditionState enterState = CreateConditionState(Dragon.ENTER_STATE, false);

      ConditionState idleState = CreateConditionState(Creature.BOSS_IDLE_STATE, true);

      ConditionState followState = CreateConditionState(Creature.CATCH_STATE, false);

      ConditionState meleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);

      ConditionState throwAttackState = CreateConditionState(Dragon.FLAME_ATTACK_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState beforeStunState = CreateConditionState(Creature.BEFORE_STUN_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState riseState = CreateConditionState(Dragon.RISE_STATE, true);

      ConditionState landState = CreateConditionState(Dragon.LAND_STATE, true);

      ConditionState flyIdleState = CreateConditionState(Dragon.FLY_IDLE_STATE, true);

      ConditionState flyMoveState = CreateConditionState(Dragon.FLY_MOVE_STATE);

      ConditionState flyRateState = CreateConditionState(Dragon.FLY_RANGE_STATE, true);

      ConditionState rushAttackState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState rushAttackState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState rushAttackState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      // The entry node uses IsAnimRealFinish rather than IsAnimFinish. When it holds, ShowShadow
      // is sent, and the second entry then switches the dragon to idle.
      enterState.AddCondition(Condition.IsAnimRealFinish, ConditionMessage.ShowShadow);

      enterState.AddCondition(Condition.IsAnimRealFinish, idleState);

      idleState.AddCondition(ConditionMessage.ChooseSkillMessage);

      idleState.AddCondition(Condition.OutFollowRange, followState);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);

      followState.AddCondition(Condition.IsTargetNull, idleState);

      followState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      followState.AddCondition(Condition.InMeleeAttackRange, idleState);

      meleeAttackState.AddCondition(Condition.IsAnimFinish, idleState);

      throwAttackState.AddCondition(Condition.IsAnimFinish, idleState);

      beforeStunState.AddCondition(Condition.IsAnimFinish, stunState);

      // Both BEHIT and BEFORE_STUN end into STUN. A hit therefore skips the BEFORE_STUN step that
      // the knight plays.
      behitState.AddCondition(Condition.IsAnimFinish, stunState);
      
      recoverState.AddCondition(Condition.IsAnimFinish, idleState);

      // RISE ends into flyIdle and LAND ends into ground idle. No condition built here targets
      // RISE or LAND; both are in the switch table.
      riseState.AddCondition(Condition.IsAnimFinish, flyIdleState);

      landState.AddCondition(Condition.IsAnimFinish, idleState);

      // In the air, StartAttackMessage is sent when the interval is over and the target is within
      // attack range. Out of range, the dragon moves to flyMove.
      flyIdleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.InAttackRange, ConditionMessage.StartAttackMessage);

      flyIdleState.AddCondition(Condition.OutAttackRange, flyMoveState);

      // flyMove returns to flyIdle when the target is gone or once InLessAttackRange holds. It can
      // send StartAttackMessage on the way, with its two conditions listed in the opposite order
      // to flyIdle's.
      flyMoveState.AddCondition(Condition.IsTargetNull, flyIdleState);

      flyMoveState.AddCondition(Condition.InAttackRange, Condition.IsAttackIntervalTimeOut, ConditionMessage.StartAttackMessage);

      flyMoveState.AddCondition(Condition.InLessAttackRange, flyIdleState);

      // The FLY_RANGE attack and the end of the rush both return to flyIdle, so those attacks stay
      // in the air rather than landing.
      flyRateState.AddCondition(Condition.IsAnimFinish, flyIdleState);

      rushAttackState1.AddCondition(Condition.IsAnimFinish, rushAttackState2);

      rushAttackState3.AddCondition(Condition.IsAnimFinish, flyIdleState);

      stunState.AddCondition(Condition.IsStunTimePass, idleState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, idleState);

      // The regular dragon starts from the entry node. The SURVIVAL_DRAGON branch starts from idle
      // instead.
      mCurrentConditionInfo.mInitState = enterState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }


    //风元素
    if (creature.CreatureType == ECreatureType.AIR_ELEMENTAL)
    {
      // Direct cast: a creature of type AIR_ELEMENTAL that is not an AirElemental throws
      // InvalidCastException here. The instance is used only to read GetRangeAttackInterval, and
      // the result of that call goes into the cached graph.
      AirElemental airElemental = (AirElemental)creature;

      mCurrentConditionInfo = new CreatureConditionInfo();

      // The entry node and all four idle nodes share BOSS_IDLE_STATE and are passed false. As
      // separate objects, each can carry different conditions, such as the waits between range
      // shots.
      ConditionState enterState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState moveToTargetState1 = CreateConditionState(Creature.MOVE_TO_TARGET_STATE);

      ConditionState idleState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState2 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState3 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState4 = CreateConditionState(Creature.BOSS_IDLE_STATE);


      ConditionState followState = CreateConditionState(Creature.CATCH_STATE);

      ConditionState meleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);


      ConditionState rangePrepareState = CreateConditionState(AirElemental.RangePrepareState, true);

      ConditionState rangeAttackState1 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE, true);

      ConditionState rangeAttackState2 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE);

      ConditionState rangeAttackState3 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);


      ConditionState rushAttackState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState rushAttackState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState rushAttackState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState getDownState = CreateConditionState(Creature.GET_DOWN_STATE, true);

      ConditionState lyingState = CreateConditionState(Creature.LYING_STATE, true);

      ConditionState getUpState = CreateConditionState(Creature.GET_UP_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState thunderSummonState1 = CreateConditionState(AirElemental.ThunderSummonState1, true);

      ConditionState thunderSummonState2 = CreateConditionState(AirElemental.ThunderSummonState2, true);

      ConditionState thunderSummonState3 = CreateConditionState(AirElemental.ThunderSummonState3, true);

      ConditionState moveToPlayerState = CreateConditionState(Creature.MOVE_TO_TARGET_STATE, true);

      ConditionState moveToPlayerState2 = CreateConditionState(Creature.MOVE_TO_TARGET_STATE);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      // Entry trace: hold BOSS_IDLE for 2 by IsStatePassTime, move to the target position, then on
      // arrival send ShowShadow and switch to idle.
      enterState.AddCondition(Condition.IsStatePassTime, 2, moveToTargetState1);

      moveToTargetState1.AddCondition(Condition.IsReachTargetPosition, ConditionMessage.ShowShadow);

      moveToTargetState1.AddCondition(Condition.IsReachTargetPosition, idleState);

      // On the main idle node, MoveToTarget is added first and TryAttackMessage later, both gated
      // by IsAttackIntervalTimeOut. ChooseSkillMessage has no condition.
      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.MoveToTarget);

      idleState.AddCondition(ConditionMessage.ChooseSkillMessage);

      idleState.AddCondition(Condition.OutFollowRange, followState);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);


      // idleState4 ends the range volley. Unlike the main idle, every entry here,
      // ChooseSkillMessage included, waits for IsAttackIntervalTimeOut, and this node has no
      // OutFollowRange exit.
      idleState4.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.MoveToTarget);

      idleState4.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.ChooseSkillMessage);

      idleState4.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      idleState4.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);

      // This follow node also sends MoveToTarget on interval timeout, which the knight's follow
      // node does not.
      followState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.MoveToTarget);
      followState.AddCondition(Condition.IsTargetNull, idleState);
      followState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);
      followState.AddCondition(Condition.InMeleeAttackRange, idleState);


      meleeAttackState.AddCondition(Condition.IsAnimFinish, idleState);


      // Range volley: the prepare animation ends into shot 1. After each of the first two shots, a
      // separate idle node waits GetRangeAttackInterval before the next shot. With an interval of
      // 1.5, shot 2 begins 1.5 after shot 1 ends and shot 3 begins 1.5 after shot 2 ends, after
      // which idleState4 takes over.
      rangePrepareState.AddCondition(Condition.IsAnimFinish, rangeAttackState1);

      rangeAttackState1.AddCondition(Condition.IsAnimFinish, idleState2);

      idleState2.AddCondition(Condition.IsStatePassTime, airElemental.GetRangeAttackInterval(), rangeAttackState2);

      rangeAttackState2.AddCondition(Condition.IsAnimFinish, idleState3);

      idleState3.AddCondition(Condition.IsStatePassTime, airElemental.GetRangeAttackInterval(), rangeAttackState3);

      rangeAttackState3.AddCondition(Condition.IsAnimFinish, idleState4);

      behitState.AddCondition(Condition.IsAnimFinish, stunState);

      recoverState.AddCondition(Condition.IsAnimFinish, idleState);

      rushAttackState1.AddCondition(Condition.IsAnimFinish, rushAttackState2);

      rushAttackState3.AddCondition(Condition.IsAnimFinish, idleState);

      // When the getup animation is over and IsLoseStunHPorTimeUp holds, LeaveStunMessage is sent.
      // On animation end alone, the node returns to STUN rather than to idle.
      getUpState.AddCondition(Condition.IsAnimFinish, Condition.IsLoseStunHPorTimeUp, ConditionMessage.LeaveStunMessage);

      getUpState.AddCondition(Condition.IsAnimFinish, stunState);

      // Thunder summon: the registered moveToPlayerState walks to the target position and then
      // enters summon 1. Summon 1 ends into summon 2, which waits for the ThunderSummon skill to
      // finish. Summon 3 ends by sending MoveToPlayer and switching to the unregistered
      // moveToPlayerState2.
      thunderSummonState1.AddCondition(Condition.IsAnimFinish, thunderSummonState2);

      thunderSummonState2.AddConditonSkillFinish(ESkillType.ThunderSummon, thunderSummonState3);

      thunderSummonState3.AddCondition(Condition.IsAnimFinish, ConditionMessage.MoveToPlayer);

      thunderSummonState3.AddCondition(Condition.IsAnimFinish, moveToPlayerState2);

      moveToPlayerState.AddCondition(Condition.IsReachTargetPosition, thunderSummonState1);

      // moveToPlayerState2 has two exits. Within melee range it sends ShowShadow and
      // StartNormalAttack. On reaching the target position it sends ShowShadow and returns to
      // idle. Only the second exit names a target node.
      moveToPlayerState2.AddCondition(Condition.InMeleeAttackRange, ConditionMessage.ShowShadow);

      moveToPlayerState2.AddCondition(Condition.InMeleeAttackRange, ConditionMessage.StartNormalAttack);

      moveToPlayerState2.AddCondition(Condition.IsReachTargetPosition, ConditionMessage.ShowShadow);

      moveToPlayerState2.AddCondition(Condition.IsReachTargetPosition, idleState);

      stunState.AddCondition(Condition.IsStunTimePass, idleState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, idleState);

      // The regular air elemental starts from the entry node, so the 2-long wait and the move to
      // the target position run first.
      mCurrentConditionInfo.mInitState = enterState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }


    //大魔导
    if (creature.CreatureType == ECreatureType.ARCHMAGE)
    {
      mCurrentConditionInfo = new CreatureConditionInfo();

      // The as cast yields null for a creature that is not an Archmage, and the next line then
      // throws NullReferenceException. Duration is read once into stayTime, which becomes the hold
      // time of the middle lighting-ray node for every archmage.
      Archmage archmage = creature as Archmage;

      LightingRaySkill lightingRaySkill = archmage.mLightingRaySkill;

      float stayTime = lightingRaySkill.Duration;

      // enterState and teleportState both use TeleportState, and only teleportState is registered.
      // Both idle nodes stay out of the switch table.
      ConditionState enterState = CreateConditionState(Archmage.TeleportState);

      ConditionState idleState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState2 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState teleportState = CreateConditionState(Archmage.TeleportState, true);

      ConditionState preLightingState = CreateConditionState(Archmage.LightingRayState1, true);

      ConditionState mLightingRayState2 = CreateConditionState(Archmage.LightingRayState2);

      ConditionState mLightingRayState3 = CreateConditionState(Archmage.LightingRayState3, true);

      ConditionState preSpikeState = CreateConditionState(Creature.SPIKE_STATE1, true);

      ConditionState preSpikeState2 = CreateConditionState(Creature.SPIKE_STATE2);

      ConditionState preSpikeState3 = CreateConditionState(Creature.SPIKE_STATE3, true);

      ConditionState preTornadoState1 = CreateConditionState(Archmage.CycloneState1, true);

      ConditionState preTornadoState2 = CreateConditionState(Archmage.CycloneState);

      ConditionState preTornadoState3 = CreateConditionState(Archmage.CycloneState3, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState getDownState = CreateConditionState(Creature.GET_DOWN_STATE, true);

      ConditionState lyingState = CreateConditionState(Creature.LYING_STATE, true);

      ConditionState getUpState = CreateConditionState(Creature.GET_UP_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      // The graph starts at idleState, as set by mInitState below. It waits 2, then moves to
      // idleState2, which sends TryTeleportMessage on interval timeout. teleportState only sends
      // StartAttackMessage when its animation ends; no target node is given to it here.
      enterState.AddCondition(Condition.IsAnimFinish, idleState);
      idleState.AddCondition(Condition.IsStatePassTime, 2, idleState2);
      idleState2.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryTeleportMessage);

      teleportState.AddCondition(Condition.IsAnimFinish, ConditionMessage.StartAttackMessage);

      preSpikeState.AddCondition(Condition.IsAnimFinish, preSpikeState2);

      // If the target is lost during the spike, FindTargetMessage is sent and the node drops back
      // to idleState2. Otherwise it waits for the Spike skill to finish, then plays SPIKE_STATE3.
      preSpikeState2.AddCondition(Condition.IsTargetNull, ConditionMessage.FindTargetMessage);
      preSpikeState2.AddCondition(Condition.IsTargetNull, idleState2);
      preSpikeState2.AddConditonSkillFinish(ESkillType.Spike, preSpikeState3);

      preSpikeState3.AddCondition(Condition.IsAnimFinish, idleState2);

      preLightingState.AddCondition(Condition.IsAnimFinish, mLightingRayState2);

      // Lighting ray hold: the middle node stays for stayTime. For example, a Duration of 3 keeps
      // LightingRayState2 for 3 before LightingRayState3. A lost target cuts the hold short with
      // FindTargetMessage and a return to idleState2.
      mLightingRayState2.AddCondition(Condition.IsStatePassTime, stayTime, mLightingRayState3);
      mLightingRayState2.AddCondition(Condition.IsTargetNull, ConditionMessage.FindTargetMessage);
      mLightingRayState2.AddCondition(Condition.IsTargetNull, idleState2);

      mLightingRayState3.AddCondition(Condition.IsAnimFinish, idleState2);

      preTornadoState1.AddCondition(Condition.IsAnimFinish, preTornadoState2);

      // The middle cyclone node moves on only when the Cyclone skill reports it has finished;
      // there is no timed exit.
      preTornadoState2.AddConditonSkillFinish(ESkillType.Cyclone, preTornadoState3);

      preTornadoState3.AddCondition(Condition.IsAnimFinish, idleState2);


      // BEHIT goes straight to STUN. Stun, frozen and recover all return to idleState2, which
      // skips the 2-long opening wait on idleState.
      behitState.AddCondition(Condition.IsAnimFinish, stunState);

      recoverState.AddCondition(Condition.IsAnimFinish, idleState2);

      getUpState.AddCondition(Condition.IsAnimFinish, Condition.IsLoseStunHPorTimeUp, ConditionMessage.LeaveStunMessage);

      getUpState.AddCondition(Condition.IsAnimFinish, stunState);

      stunState.AddCondition(Condition.IsStunTimePass, idleState2);

      frozenState.AddCondition(Condition.IsFrozenTimePass, idleState2);


      // idleState is the entry, which makes enterState unreachable through InitConditionState.
      mCurrentConditionInfo.mInitState = idleState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }


    //小土元素
    if (creature.CreatureType == ECreatureType.SMALL_ELEMENT_STONE)
    {
      // Small elements use IDLE_STATE and MELEE_ATTACK_STATE instead of the boss versions. Every
      // node built here is registered except RUSH_ATTACK2. The basic node is both the entry point
      // and the hub that every exit returns to.
      mCurrentConditionInfo = new CreatureConditionInfo();
      ConditionState basicState = CreateConditionState(Creature.IDLE_STATE, true);

      ConditionState followState = CreateConditionState(Creature.CATCH_STATE, true);

      ConditionState meleeAttackState = CreateConditionState(Creature.MELEE_ATTACK_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState specialAttackState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState specialAttackState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState specialAttackState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState getDownState = CreateConditionState(Creature.GET_DOWN_STATE, true);

      ConditionState lyingState = CreateConditionState(Creature.LYING_STATE, true);

      ConditionState getUpState = CreateConditionState(Creature.GET_UP_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState skillPrepareState = CreateConditionState(Enemy.PRESKILL_STATE, true);

      // Every entry on the basic node waits for IsAttackIntervalTimeOut. Once the interval is
      // over, the node sends ChooseSkillMessage, then TryAttackMessage, and moves to follow if the
      // target is outside melee range but within detect range. There is no OutFollowRange exit as
      // on the bosses.
      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.ChooseSkillMessage);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);

      followState.AddCondition(Condition.IsTargetNull, basicState);

      // Registered with no condition, so TryAttackMessage on the follow node does not wait for the
      // interval, unlike the basic node and the boss follow nodes.
      followState.AddCondition(ConditionMessage.TryAttackMessage);

      followState.AddCondition(Condition.InMeleeAttackRange, basicState);

      stunState.AddCondition(Condition.IsStunTimePass, basicState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, basicState);

      meleeAttackState.AddCondition(Condition.IsAnimFinish, basicState);

      specialAttackState1.AddCondition(Condition.IsAnimFinish, specialAttackState2);

      specialAttackState3.AddCondition(Condition.IsAnimFinish, basicState);

      // A hit returns straight to basic rather than to stun, and so does getup. Stun is left only
      // through IsStunTimePass.
      behitState.AddCondition(Condition.IsAnimFinish, basicState);

      getUpState.AddCondition(Condition.IsAnimFinish, basicState);

      mCurrentConditionInfo.mInitState = basicState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }

    //小风元素
    if (creature.CreatureType == ECreatureType.SMALL_ELEMENT_AIR)
    {
      // Same graph shape as the small stone element, stored as a separate entry under its own
      // type, so a change to one graph does not carry over to the other.
      mCurrentConditionInfo = new CreatureConditionInfo();
      ConditionState basicState = CreateConditionState(Creature.IDLE_STATE, true);

      ConditionState followState = CreateConditionState(Creature.CATCH_STATE, true);

      ConditionState meleeAttackState = CreateConditionState(Creature.MELEE_ATTACK_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState specialAttackState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState specialAttackState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState specialAttackState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState getDownState = CreateConditionState(Creature.GET_DOWN_STATE, true);

      ConditionState lyingState = CreateConditionState(Creature.LYING_STATE, true);

      ConditionState getUpState = CreateConditionState(Creature.GET_UP_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState skillPrepareState = CreateConditionState(Enemy.PRESKILL_STATE, true);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.ChooseSkillMessage);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);

      followState.AddCondition(Condition.IsTargetNull, basicState);

      followState.AddCondition(ConditionMessage.TryAttackMessage);

      followState.AddCondition(Condition.InMeleeAttackRange, basicState);

      stunState.AddCondition(Condition.IsStunTimePass, basicState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, basicState);

      meleeAttackState.AddCondition(Condition.IsAnimFinish, basicState);

      specialAttackState1.AddCondition(Condition.IsAnimFinish, specialAttackState2);

      specialAttackState3.AddCondition(Condition.IsAnimFinish, basicState);

      behitState.AddCondition(Condition.IsAnimFinish, basicState);

      getUpState.AddCondition(Condition.IsAnimFinish, basicState);

      mCurrentConditionInfo.mInitState = basicState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }


    //小暗元素
    if (creature.CreatureType == ECreatureType.SMALL_ELEMENT_DARK)
    {
      // Same as the small stone and air graphs, except that the special attack uses the SPIKE
      // nodes instead of the RUSH nodes.
      mCurrentConditionInfo = new CreatureConditionInfo();
      ConditionState basicState = CreateConditionState(Creature.IDLE_STATE, true);

      ConditionState followState = CreateConditionState(Creature.CATCH_STATE, true);

      ConditionState meleeAttackState = CreateConditionState(Creature.MELEE_ATTACK_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState specialAttackState1 = CreateConditionState(Creature.SPIKE_STATE1, true);

      ConditionState specialAttackState2 = CreateConditionState(Creature.SPIKE_STATE2);

      ConditionState specialAttackState3 = CreateConditionState(Creature.SPIKE_STATE3, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState getDownState = CreateConditionState(Creature.GET_DOWN_STATE, true);

      ConditionState lyingState = CreateConditionState(Creature.LYING_STATE, true);

      ConditionState getUpState = CreateConditionState(Creature.GET_UP_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState skillPrepareState = CreateConditionState(Enemy.PRESKILL_STATE, true);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.ChooseSkillMessage);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      basicState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);

      followState.AddCondition(Condition.IsTargetNull, basicState);

      followState.AddCondition(ConditionMessage.TryAttackMessage);

      followState.AddCondition(Condition.InMeleeAttackRange, basicState);

      stunState.AddCondition(Condition.IsStunTimePass, basicState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, basicState);

      meleeAttackState.AddCondition(Condition.IsAnimFinish, basicState);

      specialAttackState1.AddCondition(Condition.IsAnimFinish, specialAttackState2);

      // The middle spike node waits for the Spike skill to finish. The middle rush nodes of the
      // other small elements carry no condition.
      specialAttackState2.AddConditonSkillFinish(ESkillType.Spike, specialAttackState3);

      specialAttackState3.AddCondition(Condition.IsAnimFinish, basicState);

      behitState.AddCondition(Condition.IsAnimFinish, basicState);

      getUpState.AddCondition(Condition.IsAnimFinish, basicState);

      mCurrentConditionInfo.mInitState = basicState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }

    // 毁灭者
    if (creature.CreatureType == ECreatureType.DEMOLISHER)
    {
      mCurrentConditionInfo = new CreatureConditionInfo();

      // GetSkill is cast with as. If the creature has no skill of this type, throwStoneSkill is
      // null and MarkMoveTime below throws NullReferenceException.
      DemolisherThrowStoneSkill throwStoneSkill = creature.GetSkill(ESkillType.DemolisherThrowStone) as DemolisherThrowStoneSkill;

      ConditionState idleState1 = CreateConditionState(DemolisherGear.DEMOLISHER_THROW_STONE_STATE1, true);

      ConditionState idleState2 = CreateConditionState(DemolisherGear.DEMOLISHER_THROW_STONE_STATE2);

      // Two-node loop: stage 1 is held for MarkMoveTime, stage 2 for AttackInterval, then back to
      // stage 1. With a MarkMoveTime of 1 and an AttackInterval of 3, one full cycle takes 4.
      idleState1.AddCondition(Condition.IsStatePassTime, throwStoneSkill.MarkMoveTime, idleState2);

      idleState2.AddCondition(Condition.IsStatePassTime, throwStoneSkill.AttackInterval, idleState1);

      // Stage 1 is both the entry and the only registered node. This graph has no hit, stun or
      // frozen nodes.
      mCurrentConditionInfo.mInitState = idleState1;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }

    if (creature.CreatureType == ECreatureType.SURVIVAL_KNIGHT)
    {
      // The knight graph again, with JUMP_ATTACK added and no RECOVER shortcut changes. mInitState
      // is the idle node, not born idle, so survival knights skip the 5.0 opening wait.
      mCurrentConditionInfo = new CreatureConditionInfo();

      ConditionState knightBornIdleState = CreateConditionState(Knight.KNIGHT_BORN_IDLE);

      ConditionState knightBornGetupState = CreateConditionState(Knight.KNIGHT_BORN_GETUP_STATE, true);

      ConditionState knightIdleState = CreateConditionState(Creature.BOSS_IDLE_STATE, true);

      ConditionState bossFollowState = CreateConditionState(Creature.CATCH_STATE);

      ConditionState meleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);

      ConditionState spinAttackState = CreateConditionState(Creature.SPIN_ATTACK_STATE, true);

      ConditionState throwWeaponAttackState1 = CreateConditionState(Knight.THROW_WEAPON_ATTACK1_STATE, true);

      ConditionState throwWeaponAttackState2 = CreateConditionState(Knight.THROW_WEAPON_ATTACK2_STATE, true);

      ConditionState throwWeaponAttackState3 = CreateConditionState(Knight.THROW_WEAPON_ATTACK3_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState beforeStunState = CreateConditionState(Creature.BEFORE_STUN_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState knightGetdownState = CreateConditionState(Knight.KNIGHT_GETDOWN_STATE, true);

      ConditionState knightLyingState = CreateConditionState(Knight.KNIGHT_LYING_STATE, true);

      ConditionState knightGetupState = CreateConditionState(Knight.KNIGHT_GETUP_STATE, true);

      ConditionState deadState = CreateConditionState(Knight.KNIGHT_DEAD, true);
      
      ConditionState jumpAttackState = CreateConditionState(Knight.JUMP_ATTACK_STATE, true);

      knightBornIdleState.AddCondition(Condition.IsStatePassTime, 5.0f, knightBornGetupState);

      knightBornGetupState.AddCondition(Condition.IsAnimFinish, ConditionMessage.ResetAttackIntervalTime);

      knightBornGetupState.AddCondition(Condition.IsAnimFinish, knightIdleState);

      knightIdleState.AddCondition(ConditionMessage.ChooseSkillMessage);

      knightIdleState.AddCondition(Condition.OutFollowRange, bossFollowState);

      knightIdleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      knightIdleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, bossFollowState);

      bossFollowState.AddCondition(Condition.IsTargetNull, knightIdleState);

      bossFollowState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      bossFollowState.AddCondition(Condition.InMeleeAttackRange, knightIdleState);

      meleeAttackState.AddCondition(Condition.IsAnimFinish, knightIdleState);

      throwWeaponAttackState3.AddCondition(Condition.IsAnimFinish, knightIdleState);

      beforeStunState.AddCondition(Condition.IsAnimFinish, stunState);

      behitState.AddCondition(Condition.IsAnimFinish, beforeStunState);

      recoverState.AddCondition(Condition.IsAnimFinish, spinAttackState);

      spinAttackState.AddCondition(Condition.IsAnimFinish, knightIdleState);
      
      // JUMP_ATTACK returns to idle when its animation ends, like the other attack nodes.
      jumpAttackState.AddCondition(Condition.IsAnimFinish, knightIdleState);

      knightGetupState.AddCondition(Condition.IsAnimFinish, Condition.IsLoseStunHPorTimeUp, ConditionMessage.LeaveStunMessage);

      knightGetupState.AddCondition(Condition.IsAnimFinish, beforeStunState);

      stunState.AddCondition(Condition.IsStunTimePass, knightIdleState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, knightIdleState);

      // Entry is the registered idle node, unlike the regular knight's unregistered born-idle
      // node.
      mCurrentConditionInfo.mInitState = knightIdleState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }
    else if (creature.CreatureType == ECreatureType.SURVIVAL_STONE_GIANT)
    {
      mCurrentConditionInfo = new CreatureConditionInfo();

      // Direct cast: a creature of this type that is not a SurvivalStoneGiant throws
      // InvalidCastException. The rush skill's Duration becomes the hold time of all three
      // RUSH_ATTACK2 holds below.
      float stayTime = ((SurvivalStoneGiant)creature).mRushSkill.Duration;

      ConditionState stoneGiantStandState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState throwState1 = CreateConditionState(Creature.IDLE_STATE);

      ConditionState throwState2 = CreateConditionState(Creature.IDLE_STATE);

      ConditionState stoneGiantFollowState = CreateConditionState(Creature.CATCH_STATE);

      ConditionState stoneGiantMeleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);

      ConditionState stoneGiantThrowState1 = CreateConditionState(Creature.THROW_ATTACK1_STATE, true);

      ConditionState stoneGiantThrowLoopState1 = CreateConditionState(Creature.THROW_ATTACK2_STATE);

      ConditionState stoneGiantThrowLoopState2 = CreateConditionState(Creature.THROW_ATTACK3_STATE);

      ConditionState stoneGiantThrowLoopState3A = CreateConditionState(Creature.THROW_ATTACK1_STATE);

      ConditionState stoneGiantThrowLoopState3B = CreateConditionState(Creature.THROW_ATTACK2_STATE);

      ConditionState stoneGiantThrowLoopState3C = CreateConditionState(Creature.THROW_ATTACK3_STATE);

      ConditionState stoneGiantThrowState3 = CreateConditionState(Creature.THROW_ATTACK1_STATE);

      ConditionState stoneGiantThrowLoopState3 = CreateConditionState(Creature.THROW_ATTACK2_STATE);

      ConditionState stoneGiantThrowState4 = CreateConditionState(Creature.THROW_ATTACK3_STATE);

      ConditionState stoneGiantRushState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState stoneGiantRushState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

       
      ConditionState stoneGiantRushState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState stoneGiantIdleState1 = CreateConditionState(Creature.BOSS_IDLE_STATE);
       
      ConditionState stoneGiantIdleState2 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState stoneGiantRushState1_1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE);

      ConditionState stoneGiantRushState2_1 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState stoneGiantRushState3_1 = CreateConditionState(Creature.RUSH_ATTACK3_STATE);

      ConditionState stoneGiantRushState1_2 = CreateConditionState(Creature.RUSH_ATTACK1_STATE);

      ConditionState stoneGiantRushState2_2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState stoneGiantRushState3_2 = CreateConditionState(Creature.RUSH_ATTACK3_STATE);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState shakeState = CreateConditionState(StoneGiant.ShakeState, true);

      stoneGiantStandState.AddCondition(ConditionMessage.ChooseSkillMessage);

      stoneGiantStandState.AddCondition(Condition.OutFollowRange, stoneGiantFollowState);

      stoneGiantStandState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      stoneGiantStandState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, stoneGiantFollowState);

      stoneGiantFollowState.AddCondition(Condition.IsTargetNull, stoneGiantStandState);

      stoneGiantFollowState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      stoneGiantFollowState.AddCondition(Condition.InMeleeAttackRange, stoneGiantStandState);

      stoneGiantMeleeAttackState.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      // The throw sequence matches the regular stone giant's: three throw cycles separated by two
      // IsBulletInvalid pauses, ending at stand.
      stoneGiantThrowState1.AddCondition(Condition.IsAnimFinish, stoneGiantThrowLoopState1);

      stoneGiantThrowLoopState1.AddCondition(Condition.IsFinishMarkMove, stoneGiantThrowLoopState2);

      stoneGiantThrowLoopState2.AddCondition(Condition.IsAnimFinish, throwState1);

      throwState1.AddCondition(Condition.IsBulletInvalid, stoneGiantThrowLoopState3A);

      stoneGiantThrowLoopState3A.AddCondition(Condition.IsAnimFinish, stoneGiantThrowLoopState3B);

      stoneGiantThrowLoopState3B.AddCondition(Condition.IsFinishMarkMove, stoneGiantThrowLoopState3C);

      stoneGiantThrowLoopState3C.AddCondition(Condition.IsAnimFinish, throwState2);
      
      throwState2.AddCondition(Condition.IsBulletInvalid, stoneGiantThrowState3);

      stoneGiantThrowState3.AddCondition(Condition.IsAnimFinish, stoneGiantThrowLoopState3);

      stoneGiantThrowLoopState3.AddCondition(Condition.IsFinishMarkMove, stoneGiantThrowState4);

      stoneGiantThrowState4.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);



      // Rush trace: RUSH1 ends into the first RUSH2 hold. After each stayTime hold, a RUSH3 plays,
      // and its end starts the next hold, for three holds in all; the third RUSH3 returns to
      // stand. With a Duration of 2, the holds add up to 6 on top of the animations.
      stoneGiantRushState1.AddCondition(Condition.IsAnimFinish, stoneGiantRushState2);

      stoneGiantRushState2.AddCondition(Condition.IsStatePassTime, stayTime, stoneGiantRushState3);

      stoneGiantRushState3.AddCondition(Condition.IsAnimFinish, stoneGiantRushState2_1);

      stoneGiantRushState2_1.AddCondition(Condition.IsStatePassTime, stayTime, stoneGiantRushState3_1);

      stoneGiantRushState3_1.AddCondition(Condition.IsAnimFinish, stoneGiantRushState2_2);

      stoneGiantRushState2_2.AddCondition(Condition.IsStatePassTime, stayTime, stoneGiantRushState3_2);

      stoneGiantRushState3_2.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      behitState.AddCondition(Condition.IsAnimFinish, stunState);

      recoverState.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      stunState.AddCondition(Condition.IsStunTimePass, stoneGiantStandState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, stoneGiantStandState);

      // ShakeState appears only in this graph and returns to stand when its animation ends.
      shakeState.AddCondition(Condition.IsAnimFinish, stoneGiantStandState);

      mCurrentConditionInfo.mInitState = stoneGiantStandState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);

    }
    if (creature.CreatureType == ECreatureType.SURVIVAL_DRAGON)  //龙
    {
      // The dragon graph again, with CRY_ATTACK_STATE added. That node is registered and returns
      // to idle when its animation ends.
      mCurrentConditionInfo = new CreatureConditionInfo();

      ConditionState enterState = CreateConditionState(Dragon.ENTER_STATE, false);

      ConditionState idleState = CreateConditionState(Creature.BOSS_IDLE_STATE, true);

      ConditionState followState = CreateConditionState(Creature.CATCH_STATE, false);

      ConditionState meleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);

      ConditionState throwAttackState = CreateConditionState(Dragon.FLAME_ATTACK_STATE, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState beforeStunState = CreateConditionState(Creature.BEFORE_STUN_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState riseState = CreateConditionState(Dragon.RISE_STATE, true);

      ConditionState landState = CreateConditionState(Dragon.LAND_STATE, true);

      ConditionState flyIdleState = CreateConditionState(Dragon.FLY_IDLE_STATE, true);

      ConditionState flyMoveState = CreateConditionState(Dragon.FLY_MOVE_STATE);

      ConditionState flyRateState = CreateConditionState(Dragon.FLY_RANGE_STATE, true);

      ConditionState rushAttackState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState rushAttackState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState rushAttackState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState lyteState1 = CreateConditionState(Dragon.CRY_ATTACK_STATE, true);

      enterState.AddCondition(Condition.IsAnimRealFinish, ConditionMessage.ShowShadow);

      enterState.AddCondition(Condition.IsAnimRealFinish, idleState);

      idleState.AddCondition(ConditionMessage.ChooseSkillMessage);

      idleState.AddCondition(Condition.OutFollowRange, followState);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);

      followState.AddCondition(Condition.IsTargetNull, idleState);

      followState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      followState.AddCondition(Condition.InMeleeAttackRange, idleState);

      meleeAttackState.AddCondition(Condition.IsAnimFinish, idleState);

      throwAttackState.AddCondition(Condition.IsAnimFinish, idleState);

      lyteState1.AddCondition(Condition.IsAnimFinish, idleState);

      beforeStunState.AddCondition(Condition.IsAnimFinish, stunState);

      behitState.AddCondition(Condition.IsAnimFinish, stunState);

      recoverState.AddCondition(Condition.IsAnimFinish, idleState);

      riseState.AddCondition(Condition.IsAnimFinish, flyIdleState);

      landState.AddCondition(Condition.IsAnimFinish, idleState);

      flyIdleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.InAttackRange, ConditionMessage.StartAttackMessage);

      flyIdleState.AddCondition(Condition.OutAttackRange, flyMoveState);

      flyMoveState.AddCondition(Condition.IsTargetNull, flyIdleState);

      flyMoveState.AddCondition(Condition.InAttackRange, Condition.IsAttackIntervalTimeOut, ConditionMessage.StartAttackMessage);

      flyMoveState.AddCondition(Condition.InLessAttackRange, flyIdleState);

      flyRateState.AddCondition(Condition.IsAnimFinish, flyIdleState);

      rushAttackState1.AddCondition(Condition.IsAnimFinish, rushAttackState2);

      rushAttackState3.AddCondition(Condition.IsAnimFinish, flyIdleState);

      stunState.AddCondition(Condition.IsStunTimePass, idleState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, idleState);

      // Starts at idle, so the entry node and its ShowShadow message built above are skipped for
      // survival dragons.
      mCurrentConditionInfo.mInitState = idleState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }
    else if (creature.CreatureType == ECreatureType.SURVIVAL_AIR_ELEMENTAL)
    {
      // Direct cast: a creature of this type that is not a SurvivalAirElemental throws
      // InvalidCastException. GetRangeAttackInterval is called once per wait below, four times in
      // all.
      SurvivalAirElemental airElemental = (SurvivalAirElemental)creature;

      mCurrentConditionInfo = new CreatureConditionInfo();

      ConditionState enterState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState moveToTargetState1 = CreateConditionState(Creature.MOVE_TO_TARGET_STATE);

      ConditionState idleState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState2 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState3 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState4 = CreateConditionState(Creature.BOSS_IDLE_STATE);
      
      ConditionState idleState5 = CreateConditionState(Creature.BOSS_IDLE_STATE);
      
      ConditionState idleState6 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState followState = CreateConditionState(Creature.CATCH_STATE);


      ConditionState meleeAttackState = CreateConditionState(Creature.BOSS_MELEE_ATTACK_STATE, true);


      ConditionState rangePrepareState = CreateConditionState(AirElemental.RangePrepareState, true);

      ConditionState rangeAttackState1 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE, true);

      ConditionState rangeAttackState2 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE);

      ConditionState rangeAttackState3 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE);
      
      ConditionState rangeAttackState4 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE);
      
      ConditionState rangeAttackState5 = CreateConditionState(Creature.BOSS_RANGE_ATTACK_STATE);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);


      ConditionState rushAttackState1 = CreateConditionState(Creature.RUSH_ATTACK1_STATE, true);

      ConditionState rushAttackState2 = CreateConditionState(Creature.RUSH_ATTACK2_STATE);

      ConditionState rushAttackState3 = CreateConditionState(Creature.RUSH_ATTACK3_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState getDownState = CreateConditionState(Creature.GET_DOWN_STATE, true);

      ConditionState lyingState = CreateConditionState(Creature.LYING_STATE, true);

      ConditionState getUpState = CreateConditionState(Creature.GET_UP_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      ConditionState thunderSummonState1 = CreateConditionState(AirElemental.ThunderSummonState1, true);

      ConditionState thunderSummonState2 = CreateConditionState(AirElemental.ThunderSummonState2, true);

      ConditionState thunderSummonState3 = CreateConditionState(AirElemental.ThunderSummonState3, true);

      ConditionState moveToPlayerState = CreateConditionState(Creature.MOVE_TO_TARGET_STATE, true);

      ConditionState moveToPlayerState2 = CreateConditionState(Creature.MOVE_TO_TARGET_STATE);

      ConditionState airSpikeState1 = CreateConditionState(AirElemental.AIR_SPIKE_STATE1, true);

      ConditionState airSpikeState2 = CreateConditionState(AirElemental.AIR_SPIKE_STATE2);

      ConditionState airSpikeState3 = CreateConditionState(AirElemental.AIR_SPIKE_STATE3, true);


      enterState.AddCondition(Condition.IsStatePassTime, 2, moveToTargetState1);

      moveToTargetState1.AddCondition(Condition.IsReachTargetPosition, ConditionMessage.ShowShadow);

      moveToTargetState1.AddCondition(Condition.IsReachTargetPosition, idleState);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.MoveToTarget);

      idleState.AddCondition(ConditionMessage.ChooseSkillMessage);

      idleState.AddCondition(Condition.OutFollowRange, followState);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      idleState.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);


      // idleState6 has the role that idleState4 has for the regular air elemental: it ends the
      // volley, and every entry on it is gated by the interval.
      idleState6.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.MoveToTarget);

      idleState6.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.ChooseSkillMessage);

      idleState6.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);

      idleState6.AddCondition(Condition.IsAttackIntervalTimeOut, Condition.OutMeleeAttackRange, Condition.InDetectRange, followState);

      followState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.MoveToTarget);
      followState.AddCondition(Condition.IsTargetNull, idleState);
      followState.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryAttackMessage);
      followState.AddCondition(Condition.InMeleeAttackRange, idleState);
      
      moveToPlayerState2.AddCondition(Condition.InMeleeAttackRange, ConditionMessage.ShowShadow);

      moveToPlayerState2.AddCondition(Condition.InMeleeAttackRange, ConditionMessage.StartNormalAttack);

      moveToPlayerState2.AddCondition(Condition.IsReachTargetPosition, ConditionMessage.ShowShadow);

      moveToPlayerState2.AddCondition(Condition.IsReachTargetPosition, idleState);

      thunderSummonState1.AddCondition(Condition.IsAnimFinish, thunderSummonState2);

      thunderSummonState2.AddConditonSkillFinish(ESkillType.ThunderSummon, thunderSummonState3);

      thunderSummonState3.AddCondition(Condition.IsAnimFinish, ConditionMessage.MoveToPlayer);

      thunderSummonState3.AddCondition(Condition.IsAnimFinish, moveToPlayerState2);

      moveToPlayerState.AddCondition(Condition.IsReachTargetPosition, thunderSummonState1);

      meleeAttackState.AddCondition(Condition.IsAnimFinish, idleState);

      rangePrepareState.AddCondition(Condition.IsAnimFinish, rangeAttackState1);


      rangeAttackState1.AddCondition(Condition.IsAnimFinish, idleState2);

      // Five shots with four waits. With an interval of 0.8, the waits add up to 3.2 between the
      // end of shot 1 and the start of shot 5.
      idleState2.AddCondition(Condition.IsStatePassTime, airElemental.GetRangeAttackInterval(), rangeAttackState2);
      rangeAttackState2.AddCondition(Condition.IsAnimFinish, idleState3);
      idleState3.AddCondition(Condition.IsStatePassTime, airElemental.GetRangeAttackInterval(), rangeAttackState3);
      rangeAttackState3.AddCondition(Condition.IsAnimFinish, idleState4);
      idleState4.AddCondition(Condition.IsStatePassTime, airElemental.GetRangeAttackInterval(), rangeAttackState4);
      rangeAttackState4.AddCondition(Condition.IsAnimFinish, idleState5);
      idleState5.AddCondition(Condition.IsStatePassTime, airElemental.GetRangeAttackInterval(), rangeAttackState5);
      rangeAttackState5.AddCondition(Condition.IsAnimFinish, idleState6);

      behitState.AddCondition(Condition.IsAnimFinish, stunState);

      recoverState.AddCondition(Condition.IsAnimFinish, idleState);

      rushAttackState1.AddCondition(Condition.IsAnimFinish, rushAttackState2);

      rushAttackState3.AddCondition(Condition.IsAnimFinish, idleState);

      getUpState.AddCondition(Condition.IsAnimFinish, Condition.IsLoseStunHPorTimeUp, ConditionMessage.LeaveStunMessage);

      getUpState.AddCondition(Condition.IsAnimFinish, stunState);


      // Air spike has the same shape as the archmage spike. A lost target sends FindTargetMessage
      // and returns to the main idle node, and AIR_SPIKE_STATE2 waits on the Spike skill.
      airSpikeState1.AddCondition(Condition.IsAnimFinish, airSpikeState2);

      airSpikeState2.AddCondition(Condition.IsTargetNull, ConditionMessage.FindTargetMessage);

      airSpikeState2.AddCondition(Condition.IsTargetNull, idleState);

      airSpikeState2.AddConditonSkillFinish(ESkillType.Spike, airSpikeState3);

      airSpikeState3.AddCondition(Condition.IsAnimFinish, idleState);



      stunState.AddCondition(Condition.IsStunTimePass, idleState);

      frozenState.AddCondition(Condition.IsFrozenTimePass, idleState);

      // Starts from the entry node: a 2-long hold, then the move to the target position with
      // ShowShadow on arrival.
      mCurrentConditionInfo.mInitState = enterState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }
    else if (creature.CreatureType == ECreatureType.SURVIVAL_ARCHMAGE)
    {
      mCurrentConditionInfo = new CreatureConditionInfo();

      // The as cast yields null for a creature that is not a SurvivalArchmage, and reading
      // mLightingRaySkill then throws NullReferenceException. Duration becomes the lighting-ray
      // hold time for every survival archmage.
      SurvivalArchmage archmage = creature as SurvivalArchmage;

      LightingRaySkill lightingRaySkill = archmage.mLightingRaySkill;

      float stayTime = lightingRaySkill.Duration;

      ConditionState enterState = CreateConditionState(Archmage.TeleportState);

      ConditionState idleState = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState idleState2 = CreateConditionState(Creature.BOSS_IDLE_STATE);

      ConditionState teleportState = CreateConditionState(Archmage.TeleportState, true);

      ConditionState preLightingState = CreateConditionState(Archmage.LightingRayState1, true);

      ConditionState mLightingRayState2 = CreateConditionState(Archmage.LightingRayState2);

      ConditionState mLightingRayState3 = CreateConditionState(Archmage.LightingRayState3, true);

      ConditionState preSpikeState = CreateConditionState(Creature.SPIKE_STATE1, true);

      ConditionState preSpikeState2 = CreateConditionState(Creature.SPIKE_STATE2);

      ConditionState preSpikeState3 = CreateConditionState(Creature.SPIKE_STATE3, true);

      ConditionState preTornadoState1 = CreateConditionState(Archmage.CycloneState1, true);

      ConditionState preTornadoState2 = CreateConditionState(Archmage.CycloneState);

      ConditionState preTornadoState3 = CreateConditionState(Archmage.CycloneState3, true);

      ConditionState behitState = CreateConditionState(Creature.BEHIT_STATE, true);

      ConditionState stunState = CreateConditionState(Creature.STUN_STATE, true);

      ConditionState frozenState = CreateConditionState(Creature.FROZEN_STATE, true);

      ConditionState recoverState = CreateConditionState(Creature.RECOVER_STATE, true);

      ConditionState floatingState = CreateConditionState(Creature.FLOATING_STATE, true);

      ConditionState getDownState = CreateConditionState(Creature.GET_DOWN_STATE, true);

      ConditionState lyingState = CreateConditionState(Creature.LYING_STATE, true);

      ConditionState getUpState = CreateConditionState(Creature.GET_UP_STATE, true);

      ConditionState deadState = CreateConditionState(Creature.DEAD_STATE, true);

      // Black hole adds a third three-step skill. All three of its nodes are registered, unlike
      // spike and cyclone, whose middle node is not.
      ConditionState preHoleState1 = CreateConditionState(Archmage.BLACK_HOLE_STATE1, true);

      ConditionState preHoleState2 = CreateConditionState(Archmage.BLACK_HOLE_STATE2, true);

      ConditionState preHoleState3 = CreateConditionState(Archmage.BLACK_HOLE_STATE3, true);

      enterState.AddCondition(Condition.IsAnimFinish, idleState);
      idleState.AddCondition(Condition.IsStatePassTime, 2, idleState2);
      idleState2.AddCondition(Condition.IsAttackIntervalTimeOut, ConditionMessage.TryTeleportMessage);

      teleportState.AddCondition(Condition.IsAnimFinish, ConditionMessage.StartAttackMessage);

      preSpikeState.AddCondition(Condition.IsAnimFinish, preSpikeState2);

      preSpikeState2.AddCondition(Condition.IsTargetNull, ConditionMessage.FindTargetMessage);
      preSpikeState2.AddCondition(Condition.IsTargetNull, idleState2);
      preSpikeState2.AddConditonSkillFinish(ESkillType.Spike, preSpikeState3);

      preSpikeState3.AddCondition(Condition.IsAnimFinish, idleState2);

      preLightingState.AddCondition(Condition.IsAnimFinish, mLightingRayState2);

      mLightingRayState2.AddCondition(Condition.IsStatePassTime, stayTime, mLightingRayState3);
      mLightingRayState2.AddCondition(Condition.IsTargetNull, ConditionMessage.FindTargetMessage);
      mLightingRayState2.AddCondition(Condition.IsTargetNull, idleState2);

      mLightingRayState3.AddCondition(Condition.IsAnimFinish, idleState2);

      preTornadoState1.AddCondition(Condition.IsAnimFinish, preTornadoState2);

      preTornadoState2.AddConditonSkillFinish(ESkillType.Cyclone, preTornadoState3);

      preTornadoState3.AddCondition(Condition.IsAnimFinish, idleState2);

      //演出状态：黑洞
      preHoleState1.AddCondition(Condition.IsAnimFinish, preHoleState2);

      // The middle black-hole node waits for the BlackHole skill to finish before
      // BLACK_HOLE_STATE3, which returns to idleState2.
      preHoleState2.AddConditonSkillFinish(ESkillType.BlackHole, preHoleState3);

      preHoleState3.AddCondition(Condition.IsAnimFinish, idleState2);


      behitState.AddCondition(Condition.IsAnimFinish, stunState);

      recoverState.AddCondition(Condition.IsAnimFinish, idleState2);

      getUpState.AddCondition(Condition.IsAnimFinish, Condition.IsLoseStunHPorTimeUp, ConditionMessage.LeaveStunMessage);

      getUpState.AddCondition(Condition.IsAnimFinish, stunState);

      stunState.AddCondition(Condition.IsStunTimePass, idleState2);

      frozenState.AddCondition(Condition.IsFrozenTimePass, idleState2);

      // As with the regular archmage, idleState is the entry: a 2-long wait, then idleState2,
      // which is the node every exit returns to.
      mCurrentConditionInfo.mInitState = idleState;

      mConditionStateDic.Add(creature.CreatureType, mCurrentConditionInfo);
    }
  }
}
