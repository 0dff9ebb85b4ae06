/*
 * Drives a computer-controlled companion unit that follows a leader Player, attacks on the
 * leader's command and keeps its HUD portrait, skill button and network state in sync. A command
 * enters through OnHelpAttack, OnHelpAttack2 or OnCastSkill, which pick a target through
 * FindHelpAttackTarget and hand off to DoHelpAttack. DoHelpAttack either enters the attack or
 * skill state directly or enters the catch state to close the distance first. Every state change
 * goes through the SetState override, which in multiplayer sends the change from the local side
 * and filters what a remote copy accepts. Distance and speed settings are static and are
 * overwritten from the leader's FightConfig by each Init, so all assistants share the values
 * loaded last. SetLeader must be called before Init, SimpleInitFromEnemy and most other members,
 * because they read mLeader without a null check.
 */
using UnityEngine;
using System;

public class Assistant : Creature
{
    public Transform mFollowTransfrom = null;
    /// <summary>
    /// Its position is the fallback target whenever OnHelpAttack finds no enemy to attack.
    /// </summary>
    public Transform mTargetPositionTransform = null;
    /// <summary>
    /// Both team skill fields treat 0 and ESkillType.TeamSkillNone as "no skill": LearnTeamSkill
    /// fills them only then, and StartTeamSkill skips them in those cases.
    /// </summary>
    public ESkillType mTeamSkillName;
    /// <summary>
    /// A value other than TeamSkillNone also switches the HUD portrait to its "sp" variant in
    /// SetHeadPortrait.
    /// </summary>
    public ESkillType mColorTeamSkillName;
    public byte mStarsLevel = 0;
    protected ComboManager mComboManager;
    public System.DateTime deathTime;
    /// <summary>
    /// Squared copy of mAttackFollowDistance. Init computes it so callers can compare it with
    /// SqrMagnitude results without a square root.
    /// </summary>
    public static float mAttackFollowDistanceSqr;
    /// <summary>
    /// Holds the speed-up band as squared distances (x = start, y = full boost). Init reads plain
    /// distances from CreatureParameter and squares each part.
    /// </summary>
    public Vector2 mChangeSpeedDistanceSqr;
    public static float TeleportToPlayerDistanceSqr;
    public static float HelpAttackPositionInvalidTime;
    public bool IsJustUpdated;
    /// <summary>
    /// Nearly every method reads this without a null check, so it must be set through SetLeader
    /// before Init runs.
    /// </summary>
    protected Player mLeader;
    public bool InputFireTriggered;
    /// <summary>
    /// Passed to the leader's FindHelpAttackTarget and FindHelpAttackTargetPosition so that each
    /// assistant gets its own target or slot.
    /// </summary>
    public int mIndex;
    private bool mNeedMove;
    /// <summary>
    /// Time.time of the latest hit end or external force. Update uses it to hold off network
    /// position snapping for a short time afterwards.
    /// </summary>
    private float mLastHitTime;
    /// <summary>
    /// Written out and read back by Write and Read; -1 until Read sets it.
    /// </summary>
    protected int mNameId = -1;

    /// <summary>
    /// These four statics are shared by all assistants, and each call to Init overwrites them from
    /// the leader's FightConfig.
    /// </summary>
    public static float mIdleDistance = 4.0f;
    public static float mFollowDistance = 5.0f;
    public static float mAttackFollowDistance = 10.0f;
    public static bool mIsMoveToPlayer = false;

    /// <summary>
    /// The state objects are static, so every assistant uses the same instances. States are
    /// compared by reference throughout the class, for example in CanStateChange.
    /// </summary>
    public static CreatureState ASSISTATN_BORN_IDLE = new AssistantBornIdleState();
    public static CreatureState ASSISTANT_IDLE_STATE = new AssistantIdleState();
    public static CreatureState ASSISTANT_FOLLOW_STATE = new AssistantFollowState();
    public static CreatureState ASSISTANT_CATCH_STATE = new AssistantCatchState();
    public static CreatureState ASSISTANT_MELEE_ATTACK_STATE = new AssistantMeleeAttackState();
    public static CreatureState ASSISTANT_MELEE_ATTACK1_STATE = new AssistantMeleeAttack1State();
    public static CreatureState ASSISTANT_MELEE_ATTACK2_STATE = new AssistantMeleeAttack2State();
    public static CreatureState ASSISTANT_MELEE_ATTACK3_STATE = new AssistantMeleeAttack3State();
    public static CreatureState ASSISTANT_LEAVE_STATE = new AssistantLeaveState();
    /// <summary>
    /// Note the shifted mapping: RANGE_ATTACK4 plays ATTACK3, down to RANGE_ATTACK1, which plays
    /// ATTACK. The rifle states are numbered to match their animation.
    /// </summary>
    public static CreatureState ASSISTANT_RANGE_ATTACK4 = new AssistantBaseRangeAttackState() { mAnim = ECreatureAnim.ATTACK3, mSkillType = ESkillType.CreatureRangeAttack3 };
    public static CreatureState ASSISTANT_RANGE_ATTACK3 = new AssistantBaseRangeAttackState() { mAnim = ECreatureAnim.ATTACK2, mSkillType = ESkillType.CreatureRangeAttack2 };
    public static CreatureState ASSISTANT_RANGE_ATTACK2 = new AssistantBaseRangeAttackState() { mAnim = ECreatureAnim.ATTACK1, mSkillType = ESkillType.CreatureRangeAttack1 };
    public static CreatureState ASSISTANT_RANGE_ATTACK1 = new AssistantBaseRangeAttackState() { mAnim = ECreatureAnim.ATTACK, mSkillType = ESkillType.CreatureRangeAttack };
    public static CreatureState ASSISTANT_RIFLE_ATTACK = new AssistantBaseRifleAttackState() { mAnim = ECreatureAnim.ATTACK, mSkillType = ESkillType.CreatureRangeAttack };
    public static CreatureState ASSISTANT_RIFLE_ATTACK1 = new AssistantBaseRifleAttackState() { mAnim = ECreatureAnim.ATTACK1, mSkillType = ESkillType.CreatureRangeAttack1 };
    public static CreatureState ASSISTANT_RIFLE_ATTACK2 = new AssistantBaseRifleAttackState() { mAnim = ECreatureAnim.ATTACK2, mSkillType = ESkillType.CreatureRangeAttack2 };
    public static CreatureState ASSISTANT_RIFLE_ATTACK3 = new AssistantBaseRifleAttackState() { mAnim = ECreatureAnim.ATTACK3, mSkillType = ESkillType.CreatureRangeAttack3 };
    public static CreatureState ASSISTANT_COMBO_FOLLOW_STATE = new AssistantComboFollowState();
    public static CreatureState ASSISTANT_COMBO_IDLE_STATE = new AssistantComboIdleState();
    public static CreatureState ASSISTANT_MOVE_STATE = new AssistantMoveState();
    /// <summary>
    /// Ordered chain of up to four combo states. GetNextHelpAttackState walks it and IsInComboState
    /// tests membership.
    /// </summary>
    public CreatureState[] mHelpAttackStates = new CreatureState[4];

    /// <summary>
    /// Finds currentState by reference and returns the slot after it. For example, if currentState
    /// sits in slot 1, slot 2 is returned, which may itself be null. A match in slot 3, or no match
    /// at all, returns null. Null slots are skipped while searching.
    /// </summary>
    public CreatureState GetNextHelpAttackState(CreatureState currentState)
    {
        for (int i = 0; i < mHelpAttackStates.Length; i++)
        {
            if (mHelpAttackStates[i] != null)
            {
                if (mHelpAttackStates[i] == currentState)
                {
                    // the last one has no next state
                    if (i == 3)
                        return null;

                    return mHelpAttackStates[++i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Compares by reference only, so a null mState counts as matching any empty slot.
    /// </summary>
    public bool IsInComboState()
    {
        foreach (CreatureState creatureState in mHelpAttackStates)
        {
            if (mState == creatureState)
                return true;
        }

        return false;
    }

    public float TurnSpeed { get; set; }

    public void SetLeader(Player leader)
    {
        mLeader = leader;
    }

    public Player GetLeader()
    {
        return mLeader;
    }

    /// <summary>
    /// With no follow transform it returns the world origin, not the assistant's own position.
    /// </summary>
    public Vector3 GetFollowPosition()
    {
        if (mFollowTransfrom != null)
        {
            return mFollowTransfrom.position;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Returns 0 when there is no follow transform, so callers that compare against a threshold
    /// treat the assistant as already in place.
    /// </summary>
    public float GetFollowDistance()
    {
        if (mFollowTransfrom)
        {
            return Vector3.Distance(mFollowTransfrom.position, GetPosition());
        }

        return 0f;
    }

    public float GetFollowDistanceSqr()
    {
        if (mFollowTransfrom)
        {
            return Vector3.SqrMagnitude(mFollowTransfrom.position - GetPosition());
        }

        return 0f;
    }

    public float GetLeaderDistanceSqr()
    {
        // Squared distance, to be compared against squared thresholds such as
        // mAttackFollowDistanceSqr. It throws if no leader is set.
        return Vector3.SqrMagnitude(mLeader.GetPosition() - GetPosition());
    }

    public GameUnit GetHelpAttackTarget()
    {
        return mHelpAttackTarget;
    }

    /// <summary>
    /// The order matters here: the passive skill manager and the combo manager must exist before
    /// base.Init, and the leader must already be set, because GetAssistPosition and GetFightConfig
    /// are called on it right after.
    /// </summary>
    public override void Init()
    {
        GameUnitType = EGameUnitType.ASSISTANT;
        InitPSkillManager();
        mComboManager = ComboManager.sGetInstance();
        base.Init();

        // set assist position
        mLeader.GetAssistPosition(this);

        FightConfig fightConfig = mLeader.GetFightConfig();
        TurnSpeed = fightConfig.TurnSpeed;
        mIdleDistance = fightConfig.ASSISTANT_IDLE_DISTANCE;
        mFollowDistance = fightConfig.ASSISTANT_FOLLOW_DISTANCE;
        mAttackFollowDistance = fightConfig.ASSISTANT_ATTACK_FOLLOW_DISTANCE;
        // Example: an attack follow distance of 10 gives 100 here.
        mAttackFollowDistanceSqr = mAttackFollowDistance * mAttackFollowDistance;
        mIsMoveToPlayer = fightConfig.MOVE_TO_PLAYER;
        // The second argument is passed as true here, and through the SetState override this is
        // sent to the server when playing multiplayer locally.
        SetState(ASSISTATN_BORN_IDLE, true);

        InitSoldierHud();

        // A new interpolation object is made on every Init, so any buffered remote positions from
        // an earlier life are dropped.
        interpolation = new NetworkTransformInterpolation(this);
        IsJustUpdated = false;

        InitEquipment();

        mChangeSpeedDistanceSqr = CreatureParameter.GetInstance().AssistantSpeedChangeDistance;
        // Squared in place. Example: a band of (3, 8) becomes (9, 64), which matches the squared
        // leader distance used in GetSpeedRatio.
        mChangeSpeedDistanceSqr.x = mChangeSpeedDistanceSqr.x * mChangeSpeedDistanceSqr.x;
        mChangeSpeedDistanceSqr.y = mChangeSpeedDistanceSqr.y * mChangeSpeedDistanceSqr.y;
        // dangerous!!
        BecomeDangerous(false);
    }

    /// <summary>
    /// A lighter Init for units made from enemies. It skips the combo manager, the assist position,
    /// the static distance settings, the HUD, network interpolation and the speed band, so those
    /// members stay at their defaults.
    /// </summary>
    public void SimpleInitFromEnemy()
    {
        GameUnitType = EGameUnitType.ASSISTANT;
        InitPSkillManager();
        base.Init();

        FightConfig fightConfig = mLeader.GetFightConfig();
        TurnSpeed = fightConfig.TurnSpeed;
        SetState(ASSISTATN_BORN_IDLE, true);

        InitEquipment();
    }

    public void InitEquipment()
    {
        // init the equipment 
        mEquipments.InitWeapon(mCreatureType, 1);
    }

    public int GetWeaponLevel()
    {
        return mEquipments.GetWeaponLevel();
    }

    /// <summary>
    /// Ignores the enemy-side friends logic of the base class and returns players in a playing
    /// state that are closer than distance. It reuses the shared mTempGameUnitList, so a caller
    /// must copy the result before calling again.
    /// </summary>
    public override System.Collections.Generic.List<GameUnit> GetFriendsByDistance(float distance)
    {
        mTempGameUnitList.Clear();
        foreach (GameUnit unit in GameWorld.GetInstance().GetPlayerList())
        {
            GameUnit player = unit;
            if (player.InPlayingState())
            {
                float playerDistance = Vector3.Distance(player.GetTransform().position, GetTransform().position);
                if (playerDistance < distance)
                {
                    mTempGameUnitList.Add(player);
                }
            }
        }

        return mTempGameUnitList;
    }

    /// <summary>
    /// Runs base creature logic first, then the HUD for the local side and interpolation for remote
    /// copies.
    /// </summary>
    public override void Update()
    {
        // update logic
        base.Update();

        if (IsLocal())
        {
            UpdateSoldierHud();
        }

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            if (IsRemote())
            {
                // Remote copies are moved only by network data. Interpolation advances every frame
                // even while a hit or external force holds the transform.
                interpolation.Loop();

                if (IsNoExternalForce())
                {
                    // WaitInterval is scaled by 0.001 so it can be compared with Time.time in
                    // seconds. For example, 100 gives a 0.1 s grace period after a hit before the
                    // synced position is applied again.
                    float dt = TimeManager.GetInstance().WaitInterval * 0.001f;
                    if (Time.time - mLastHitTime > dt)
                    {
                        entityTransform.position = interpolation.SyncPosition;

                        // States that set SyncLookPosition handle facing themselves, so the synced
                        // rotation is not applied over them.
                        if (mState == null || !mState.SyncLookPosition)
                        {
                            entityTransform.rotation = interpolation.SyncQuaternion;
                        }
                    }
                }
                else
                {
                    // Under an external force the timer keeps restarting, so snapping resumes only
                    // after the force has been gone for the whole grace period.
                    mLastHitTime = Time.time;
                }
            }
        }
        UpdateCriticalOrPassive();
    }

    /// <summary>
    /// Runs only base creature logic. It skips the HUD, interpolation and critical/passive updates
    /// that Update adds.
    /// </summary>
    public void UpdateSpareAssistant()
    {
        // update logic
        base.Update();
    }

    public override void Deactivate()
    {
        base.Deactivate();
        // Assistants are registered in the world's player list, which is why deactivation removes
        // them there and Reactivate revives them.
        GameWorld.GetInstance().RemovePlayer(this);
    }

    public override void Reactivate()
    {
        base.Reactivate();

        // Calls base.SetState directly, which skips the multiplayer filtering and network request
        // in this class's override.
        base.SetState(ASSISTATN_BORN_IDLE, true);
        GameWorld.GetInstance().RevivePlayer(this);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust", GetTransform(), Vector3.zero, GetTransform().forward, 4f, false, false);

        // Team skills are applied again because StartDead removed them through EndTeamSkill.
        StartTeamSkill();
    }

    /// <summary>
    /// Makes the bar only once. In multiplayer the local side's assistants get the blue bar and
    /// remote ones the red bar; single player always uses blue.
    /// </summary>
    protected override void ShowBloodBar()
    {
        if (mBloodPlan == null)
        {
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                mBloodPlan = HUDManager.GetInstance().DisplayBloodbar(IsLocal() ? InGameHUD.GetInstance().BlueBloodBar : InGameHUD.GetInstance().RedBloodBar);
            }
            else
            {
                mBloodPlan = HUDManager.GetInstance().DisplayBloodbar(InGameHUD.GetInstance().BlueBloodBar);
            }
            mBloodBarSprite = mBloodPlan.GetComponentInChildren<UIFilledSprite>();
        }

        // Refreshed on every call so that the bar stays visible for its active period after the
        // latest hit.
        mBloodActiveTime = Time.time;

        UpdateHpBar();
    }

    /// <summary>
    /// Anything the base class allows is allowed. After that, each assistant-specific destination
    /// has its own rule, and any destination not listed is refused.
    /// </summary>
    public override bool CanStateChange(CreatureState dest)
    {
        if (base.CanStateChange(dest))
        {
            return true;
        }

        // The catch, plain range attack and heal states are blocked only by stun, hit, death or
        // getting up from floating.
        if (dest == ASSISTANT_CATCH_STATE)
        {
            return (mState != STUN_STATE && mState != BEHIT_STATE && mState != DEAD_STATE && !isInFloatingToGetUpState());
        }

        if (dest == RANGE_ATTACK_STATE)
        {    
            return (mState != STUN_STATE && mState != BEHIT_STATE && mState != DEAD_STATE && !isInFloatingToGetUpState());
        }

        if (dest == ASSISTANT_RANGE_ATTACK1)
        {
            // These also refuse re-entering the current state and, for ranged and melee attack,
            // starting while a skill is running.
            return (mState != STUN_STATE && mState != BEHIT_STATE && mState != DEAD_STATE && !isInFloatingToGetUpState()
                && dest != mState && !IsInSkillState());
        }

        if (dest == ASSISTANT_RIFLE_ATTACK)
        {
            return (mState != STUN_STATE && mState != BEHIT_STATE && mState != DEAD_STATE && !isInFloatingToGetUpState()
                && dest != mState);
        }

        if (dest == ASSISTANT_MELEE_ATTACK_STATE)
        {
            return (mState != STUN_STATE && mState != BEHIT_STATE && mState != DEAD_STATE && !isInFloatingToGetUpState()
                && dest != mState && !IsInSkillState());
        }

        if (dest == HEAL_STATE)
        {
            return (mState != STUN_STATE && mState != BEHIT_STATE && mState != DEAD_STATE && !isInFloatingToGetUpState());
        }

        // The chain skill's own state is allowed without any condition once the earlier checks
        // have been passed.
        if (dest == mChainSkill.mCreatureState)
        {
            return true;
        }

        if (dest == ASSISTANT_COMBO_FOLLOW_STATE)
        {
            // Refused while already in either combo state or in any state of the combo chain, so a
            // new combo cannot restart a running one.
            return (mState != ASSISTANT_COMBO_FOLLOW_STATE && mState != ASSISTANT_COMBO_IDLE_STATE
                && mState != STUN_STATE && mState != BEHIT_STATE && mState != DEAD_STATE
                && !isInFloatingToGetUpState() && !IsInSkillState() && !IsInComboState());
        }

        return false;
    }

    /// <summary>
    /// A hit state needs both a permitted state change and a strong enough hit. Creature skills and
    /// boss normal attacks always qualify. Other normal attacks qualify only if they can cause a
    /// hit state and mIsHitOnNormalCritical is set.
    /// </summary>
    public override bool CanChangeToHitState(DamageProperty dp)
    {
        if (CanStateChange(BEHIT_STATE))
        {
            if (dp.IsCreatureSkill() || dp.IsBossNormalAttack() || (dp.CanCauseHitState && dp.IsNormalAttack() && mIsHitOnNormalCritical))
            {
                return true;
            }
        }
        return false;
    }

    // ------------physical logic-----------------
    public override void SetPhysicsEnable(bool enable)
    {
        // Nothing changes when there is no push object, not even the main object's layer.
        if (mPushBehaviourObject != null)
        {
            if (enable)
            {
                entityObject.layer = PhysicsLayer.ASSISTANT;
                mPushBehaviourObject.layer = PhysicsLayer.ASSISTANT_COLLIDER;
            }
            else
            {
                // the push collider does not work
                // change all mask for convinent
                entityObject.layer = PhysicsLayer.JUST_FLOOR;
                mPushBehaviourObject.layer = PhysicsLayer.NO_COLLIDE;
            }
        }
    }

    // direct move to target player
    public override void StartCatch()
    {
        SetState(ASSISTANT_CATCH_STATE, true);
    } 

    public override void OnHitWithoutChangeState(DamageProperty dp)
    {
        // Briefly slows the animator on hits while the parameter is enabled. Damage-over-time
        // types (fire burn and poison) are left out, so ticks do not keep restarting the slowdown.
        if (CreatureParameter.GetInstance().AssistantAffected && dp.skillType != ESkillType.FireBurn && dp.skillType != ESkillType.Poison)
        {
            float speedRatio = CreatureParameter.GetInstance().AnimatorSpeedWhenHit;
            float changeTime = CreatureParameter.GetInstance().TimeOfAnimatorChange;
            mAnimationChangeSpeedBehaviour.ChangeSpeed(speedRatio, changeTime);
        }
    } 

    // logic after normal attack hits
    public override void StartAttack()
    {
        // In a help attack, the stored flag chooses between the chain skill and the normal skill's
        // state. Outside it, the skill act states cast and everything else starts a normal attack.
        if (IsHelpAttackState()) {
            if (mIsHelpAttackSkill)
                CastSkill ();
            else
                SetState (mNormalSkill.mCreatureState);
        }
        else if (mActState == EActState.SKILL_ATTACK_POSITION || mActState == EActState.SKILL_ATTACK) {
            CastSkill ();
        } else {
            StartNormalAttack ();
        }
    }

    public override void OnSkillStateFinish(GameUnitState state)
    {
        // These four skills are left out here because OnSkillFinish handles their repeat cast
        // instead. They simply return to idle when their state ends.
        if (state != CLUSTER_GRENADE_STATE && state != DEATH_IMPACT_STATE && 
            state != FIRE_PILLAR_STATE && state != FIRE_SHIELD_STATE) {
            if (IsLocal ()) {
                if (skillAgain) {
                    // Only the local side repeats. force = true lets the second cast start even
                    // though the unit is still in a skill state.
                    if (OnCastSkill (false, true))
                        AddCriticalOrPassive (0, "HUDTIP_DOUBLEHIT");
                } else {
                    StartIdle ();
                }
            } else {
                StartIdle ();
            }
        } else {
            StartIdle ();
        }
    }
    public override void OnSkillFinish(ESkillType type)
    {
        // Repeat path for the four skills that OnSkillStateFinish leaves out. force is false here,
        // so the repeat is refused while stunned, hit, in a skill state or getting up.
        if (type == ESkillType.ClusterGrenade || type == ESkillType.DeathImpact) {
            if (skillAgain && OnCastSkill (false, false)) {
                AddCriticalOrPassive (0, "HUDTIP_DOUBLEHIT");
            }
        }
        if (type == ESkillType.FirePillar || type == ESkillType.FireShield) {
            if (skillAgain && OnCastSkill (false, false)) {
                AddCriticalOrPassive (0, "HUDTIP_DOUBLEHIT");
            }
        }
    }
    public override void SetSkill(ICharacterSkill skill)
    {
        base.SetSkill(skill);

        // Keeps the HUD skill icon in line with the newly set skill.
        UpdateSkillIcon();
    }

    /// <summary>
    /// Adds a catch-up boost based on the squared leader distance. Example: with a band of (9, 64)
    /// and the leader 5 units away (25), InverseLerp gives (25 - 9) / 55 ≈ 0.29. Since InverseLerp
    /// clamps to 0..1, the boost never goes over 1.
    /// </summary>
    public override float GetSpeedRatio()
    {
        float distance = Vector3.SqrMagnitude(mLeader.GetPosition() - GetPosition());
        float ratio = base.GetSpeedRatio();

        float changeSpeedValue = Mathf.InverseLerp(mChangeSpeedDistanceSqr.x, mChangeSpeedDistanceSqr.y, distance);
        ratio += changeSpeedValue;

        if (this.GetActState() == EActState.SKILL_ATTACK || this.GetActState() == EActState.SKILL_ATTACK_POSITION)
        {
            // Skill approaches get an extra fixed boost from ChainSkill on top of the distance
            // boost.
            ratio += ChainSkill.ExtraSpeedRatio;
        }

        return ratio;
    }

    /// <summary>
    /// Returns true only when an attack was actually started. Skill act states check the chain
    /// skill's range against the target or target position, and other states check the normal skill
    /// against Target.
    /// </summary>
    public override bool TryStartAttack()
    {
        if (GetActState() == EActState.SKILL_ATTACK)
        {
            if (ChainSkill.IsInRange(Target))
            {
                CastSkill();
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (GetActState() == EActState.SKILL_ATTACK_POSITION)   // skill
        {
            if (ChainSkill.IsInRange(TargetPosition))
            {
                CastSkill();
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (mNormalSkill.IsInRange(Target))
        {
            StartNormalAttack();
            return true;
        }

        return false;
    }

    // expand soldier skill system
    public override void CastSkill(EActState actState = EActState.NONE)
    {
        // With no chain skill this does nothing, so callers that then reset cooldown or play
        // effects still run.
        if (mChainSkill != null)
        {
            SetState(mChainSkill.mCreatureState, true, actState);
        }
    }

    /// <summary>
    /// Heal chain skills target the leader when a skill is cast or the combo is full. In every
    /// other case, the leader picks an enemy by this assistant's index.
    /// </summary>
    private GameUnit FindHelpAttackTarget(bool isSkill)
    {
        if (isSkill || mComboManager.isFull)
        {
            if (mChainSkill.IsHealSkill())
            {
                return mLeader;
            }
            else
            {
                return mLeader.FindHelpAttackTarget(mIndex);
            }
        }

        return mLeader.FindHelpAttackTarget(mIndex);
    }

    public void UpdateHelpAttackTarget()
    {
    }

    /// <summary>
    /// Handles a help attack command. When already help-attacking, the command may only queue the
    /// next act state or change the skill flag and return early. Otherwise it falls through to
    /// DoHelpAttack with the distance to the target, or to mTargetPositionTransform when there is
    /// no target.
    /// </summary>
    public virtual void OnHelpAttack(bool isSkill)
    {
        GameUnit target = FindHelpAttackTarget(isSkill);

        if (IsHelpAttackState())
        {
            if (target == null)
            {
                // No enemy while already attacking: the position attack is only queued in
                // mNextActState and the current attack keeps running.
                mIsHelpAttackSkill = isSkill;
                mHelpAttackTarget = null;
                SetTargetPosition (mTargetPositionTransform.position);
                mNextActState = EActState.HELP_ATTACK_POSITION;
                return;
            }
            else
            {
                if (mHelpAttackTarget == target)
                {
                    if (isSkill)
                    {
                        mIsHelpAttackSkill = true;
                    }
                    else
                    {
                        // Same target and combo not full: a normal command does nothing, so
                        // repeated presses do not restart the attack.
                        if (!mComboManager.isFull)
                        {
                            mIsHelpAttackSkill = false;
                            return;
                        }
                        else
                        {
                            // A full combo upgrades a normal command to a skill and uses up a
                            // combo slot. The call then goes on to DoHelpAttack.
                            mComboManager.UseComboSlot();
                            mIsHelpAttackSkill = true;
                        }
                    }
                }
                else
                {
                    mHelpAttackTarget = target;
                    if (isSkill)
                    {
                        mIsHelpAttackSkill = true;
                    }
                    else
                    {
                        if (!mComboManager.isFull)
                        {
                            // New target without a full combo: the switch is queued, not started
                            // at once, though mHelpAttackTarget is already replaced.
                            mNextActState = EActState.HELP_ATTACK;
                            mIsHelpAttackSkill = false;
                            return;
                        }
                        else
                        {
                            mComboManager.UseComboSlot();
                            mIsHelpAttackSkill = true;
                        }
                    }
                }
            }
        }
        else
        {
            // Not yet help-attacking: the target is taken as found, which may be null, and the
            // attack always starts below.
            mHelpAttackTarget = target;

            if (isSkill)
            {
                mIsHelpAttackSkill = true;
            }
            else if (mComboManager.isFull)
            {
                mComboManager.UseComboSlot();
                mIsHelpAttackSkill = true;
            }
            else
            {
                mIsHelpAttackSkill = false;
            }
        }

        if (mHelpAttackTarget != null)
        {
            DoHelpAttack(Vector3.Distance(GetPosition(), mHelpAttackTarget.GetPosition()), EActState.TO_HELP_ATTACK);
        }
        else
        {
            SetTargetPosition(mTargetPositionTransform.position);
            // mTargetPos is used as the distance target after SetTargetPosition. It is expected to hold
            // the target position just set.
            DoHelpAttack(Vector3.Distance(GetPosition(), mTargetPos), EActState.TO_HELP_ATTACK_POSITION);
        }
    }

    /// <summary>
    /// A variant that guards by state before acting. A skill is refused while stunned, hit, getting
    /// up, in a skill catch, or while IsCoolDown() is false. A normal attack is refused during any
    /// help attack, chain, skill or skill-position catch.
    /// </summary>
    public void OnHelpAttack2(bool isSkill)
    {
        if (isSkill)
        {
            if (mState == STUN_STATE || mState == BEHIT_STATE
                || mChainSkill.IsCoolDown() == false || ((mState == ASSISTANT_CATCH_STATE && (IsSkillAttackState())) || isInFloatingToGetUpState()))
            {
                return;
            }
        }
        else
        {
            if (IsHelpAttackState() || mState == STUN_STATE || mState == BEHIT_STATE
                || mState == ChainState || ((mState == ASSISTANT_CATCH_STATE && mActState == EActState.SKILL_ATTACK_POSITION) ||
                IsInSkillState()))
            {
                return;
            }
        }

        // find target
        if (isSkill && ChainSkill.ForceTargetPosition)
        {
            mHelpAttackTarget = null;
        }
        else
        {
            mHelpAttackTarget = FindHelpAttackTarget(isSkill);
        }
        mIsHelpAttackSkill = isSkill;
        // The target position is always set, even when an enemy was found, so the position is
        // fresh if the target is lost later.
        SetTargetPosition(mLeader.FindHelpAttackTargetPosition(mIndex));

        if (mHelpAttackTarget != null)
        {
            DoHelpAttack(Vector3.Distance(GetPosition(), mHelpAttackTarget.GetPosition()), EActState.TO_HELP_ATTACK);
        }
        else
        {
            DoHelpAttack(Vector3.Distance(GetPosition(), mTargetPos), EActState.TO_HELP_ATTACK_POSITION);
        }
    }

    // all attack for only quicktest 
    public void OnAllAttack()
    {
        OnCastSkill(true, false);
    }

    /// <summary>
    /// Starts the chain skill as a help attack. The state guard can be skipped with force, but a
    /// skill state is still entered only if DoHelpAttack's CanStateChange check passes. It returns
    /// true whenever the guard is passed, even if no state was changed.
    /// </summary>
    public bool OnCastSkill(bool ignoreCD, bool force)
    {
        if (mState == STUN_STATE || mState == BEHIT_STATE ||
            IsSkillAttackState() || isInFloatingToGetUpState()) {
            if (!force) {
                return false;
            }
        }
        // find target
        if (ChainSkill.ForceTargetPosition)
        {
            mHelpAttackTarget = null;
        }
        else
        {
            mHelpAttackTarget = FindHelpAttackTarget(true);
        }
        mIsHelpAttackSkill = true;

        if (mHelpAttackTarget != null)
        {
            DoHelpAttack(Vector3.Distance(GetPosition(), mHelpAttackTarget.GetPosition()), EActState.TO_HELP_ATTACK);
        }
        else
        {
            SetTargetPosition(mLeader.FindHelpAttackTargetPosition(mIndex));
            DoHelpAttack(Vector3.Distance(GetPosition(), mTargetPos), EActState.TO_HELP_ATTACK_POSITION);
        }

        // This runs after DoHelpAttack, which may have reset the cooldown, so ignoreCD leaves the
        // skill ready again at once.
        if (ignoreCD)
        {
            ChainSkill.FinishCoolDown();
        }

        return true;
    }

    /// <summary>
    /// In range, it enters the skill or normal attack state at once. Out of range, it enters the
    /// catch state carrying the act state to use on arrival. Example: a skill with
    /// TO_HELP_ATTACK_POSITION starts as SKILL_ATTACK_POSITION, or catches with that act state when
    /// too far away.
    /// </summary>
    public void DoHelpAttack(float distance, EActState actState)
    {
        if (mState == STUN_STATE || mState == BEHIT_STATE)
            return;

        // Range is checked against the skill that will actually be used, so a short normal attack
        // may need to catch where a long skill would not.
        ICharacterSkill skill = mIsHelpAttackSkill ? mChainSkill : mNormalSkill;

        if (skill.IsInRange(distance))
        {
            if (CanStateChange(skill.mCreatureState))
            {
                // mTarget may become null here in the position modes. The act state, not the
                // target, then decides where the attack goes.
                mTarget = mHelpAttackTarget;

                if (mIsHelpAttackSkill)
                {
                    EActState tmpActState = EActState.NONE;
                    if (actState == EActState.TO_HELP_ATTACK)
                        tmpActState = EActState.SKILL_ATTACK;
                    else if (actState == EActState.TO_HELP_ATTACK_POSITION)
                        tmpActState = EActState.SKILL_ATTACK_POSITION;

                    CastSkill(tmpActState);
                    SetComboColor(true);
                    VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", entityTransform, Vector3.zero, Vector3.zero, 3f, true, false, 1f, 1f);
                    PlaySound(ESoundName.sound_preskill);

                    // The cooldown restarts only when a state change was allowed. A refused change
                    // leaves the skill ready.
                    ChainSkill.ResetCoolDown();

                    mPassiveSkillManager.ActiveAfterSkill (ESkillType.TeamDoubleHitsSkill);
                }
                else
                {
                    EActState tmpActState = EActState.NONE;
                    if (actState == EActState.TO_HELP_ATTACK)
                        tmpActState = EActState.HELP_ATTACK;
                    else if (actState == EActState.TO_HELP_ATTACK_POSITION)
                        tmpActState = EActState.HELP_ATTACK_POSITION;

                    SetState(mNormalSkill.mCreatureState, true, tmpActState);
                    // A normal help attack starts a team combo, which ends the combo on the other
                    // assistant and the leader.
                    OnStartComboAttack();
                }
            }
        }
        else
        {
            if (CanStateChange(ASSISTANT_CATCH_STATE))
            {
                mTarget = mHelpAttackTarget;

                if (mIsHelpAttackSkill)
                {
                    // Unlike the in-range branch, an act state other than the two TO_ values is
                    // passed through unchanged instead of becoming NONE.
                    EActState tmpActState = actState;
                    if (actState == EActState.TO_HELP_ATTACK)
                        tmpActState = EActState.SKILL_ATTACK;
                    else if (actState == EActState.TO_HELP_ATTACK_POSITION)
                        tmpActState = EActState.SKILL_ATTACK_POSITION;

                    SetState(ASSISTANT_CATCH_STATE, true, tmpActState);
                    SetComboColor(true);
                    VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", entityTransform, Vector3.zero, Vector3.zero, 3f, true, false, 1f, 1f);
                    PlaySound(ESoundName.sound_preskill);

                    ChainSkill.ResetCoolDown();

                    mPassiveSkillManager.ActiveAfterSkill (ESkillType.TeamDoubleHitsSkill);
                }
                else
                {
                    EActState tmpActState = actState;
                    if (actState == EActState.TO_HELP_ATTACK)
                        tmpActState = EActState.HELP_ATTACK;
                    else if (actState == EActState.TO_HELP_ATTACK_POSITION)
                        tmpActState = EActState.HELP_ATTACK_POSITION;

                    SetState(ASSISTANT_CATCH_STATE, true, tmpActState);
                    OnStartComboAttack();
                }
            }
        }
    }

    /// <summary>
    /// One-based position of the current state in the combo chain, for example 2 for slot index 1,
    /// or -1 when not in a combo state.
    /// </summary>
    public int GetCurrentHelpAttackIndex()
    {
        for (int i = 0; i < 4; i++)
        {
            if (mState == mHelpAttackStates[i])
            {
                return i + 1;
            }
        }
        return -1;
    }

    public override bool CanPlayChainSkill()
    {
        return false;
    }

    public override void OnChainStart()
    {
    }

    public override void OnChainStop()
    {
    }

    // --------------- Common ---------------
    // InitSoldierHudObject for assitant soldier
    private void InitSoldierHud()
    {
        // Only the first two assistant indexes (1 and 2) have HUD slots. Index 1 maps to array
        // entry 0, and any other index leaves the HUD fields null.
        if (IsLocal())
        {
            byte assistantIndex = LocalPlayer.GetInstance().GetAssistantIndex(this);
            if (assistantIndex == 1 || assistantIndex == 2)
            {
                soldierUiObj = InGameHUD.GetInstance().AssistantPortrait[assistantIndex - 1];
                AssistantSkillButton = InGameHUD.GetInstance().AssistantSkillButton[assistantIndex - 1];
                mSkillSprite = InGameHUD.GetInstance().AssistantSkillSprite[assistantIndex - 1];
                
                soldierUiObj.SetActive(true);
                AssistantSkillButton.SetActive(true);
                mHudHp = soldierUiObj.GetComponentInChildren<UIFilledSprite>();
                mHudHpNum = soldierUiObj.GetComponentInChildren<UILabel>();
                UISprite iconSpirite = soldierUiObj.transform.FindChild("Icon").GetComponent<UISprite>();
                SetHeadPortrait(iconSpirite, CreatureType);

                mSkillFilledSprite = AssistantSkillButton.GetComponent<UIButtonSkill>().FilledSprite;
                mSkillSprite.spriteName = GetDefaultSkillIcon(mCreatureType);

                AttachHalo();
            }
        }
        else
        {
            // Remote assistants get no HUD. In free-for-all mode only their halo is attached
            // again, based on the leader's seat.
            if (GameApp.GetInstance().GetGameMode().IsFFAMode())
                ReAttachHaloInFFA(mLeader.GetSeatID());
        }
    }

    /// <summary>
    /// Players always get the plain soldier icon. For zombie types, having a colour team skill
    /// picks the "sp" variant. Unlisted types leave the sprite unchanged.
    /// </summary>
    public void SetHeadPortrait(UISprite iconSpirite, ECreatureType Type)
    {
        switch (Type)
        {
            case ECreatureType.PLAYER:
                iconSpirite.spriteName = "Icon_soldier";
                break;
            case ECreatureType.SOLDIER_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_soldier";
                else
                    iconSpirite.spriteName = "Icon_spsoldier";
                break;
            case ECreatureType.SLAYER_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_slayer";
                else
                    iconSpirite.spriteName = "Icon_spslayer";
                break;
            case ECreatureType.ARCHER_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_archer";
                else
                    iconSpirite.spriteName = "Icon_sparcher";
                break;
            case ECreatureType.RIFLEMAN_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_rifleman";
                else
                    iconSpirite.spriteName = "Icon_sprifleman";
                break;
            case ECreatureType.FIREMAGE_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_firemage";
                else
                    iconSpirite.spriteName = "Icon_spfiremage";
                break;
            case ECreatureType.PRIEST_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_priest";
                else
                    iconSpirite.spriteName = "Icon_sppriest";
                break;
            case ECreatureType.POISONSAC_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_poisonsac";
                else
                    iconSpirite.spriteName = "Icon_sppoisonsac";
                break;
            case ECreatureType.LICH_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_lich";
                else
                    iconSpirite.spriteName = "Icon_splich";
                break;
            case ECreatureType.ZEALOT_ZOMBIE:
                if (mColorTeamSkillName == ESkillType.TeamSkillNone)
                    iconSpirite.spriteName = "Icon_zealot";
                else
                    iconSpirite.spriteName = "Icon_spzealot";
                break;
            default:
                break;
        }
    }

    // update monster logic
    private void UpdateSoldierHud()
    {
        // The text and fill change only when the HP description changed, so unchanged frames skip
        // UI updates.
        if (soldierUiObj != null && soldierUiObj.activeSelf)
        {
            if (IsHpDescChanged())
            {
                mHudHp.fillAmount = HpPercent;
                mHudHpNum.text = HpDesc;
            }
        }

        // While IsCoolDown() is true the overlay is hidden. Otherwise it is shown and filled with
        // the remaining part. Example: a cooldown amount of 0.25 gives a fill of 0.75.
        if (ChainSkill.IsCoolDown())
        {
            if (mSkillFilledSprite != null && mSkillFilledSprite.gameObject.activeSelf)
            {
                mSkillFilledSprite.gameObject.SetActive(false);
            }
        }
        else if (mSkillFilledSprite != null)
        {
            if (!mSkillFilledSprite.gameObject.activeSelf)
            {
                mSkillFilledSprite.gameObject.SetActive(true);
            }

            mSkillFilledSprite.fillAmount = 1f - ChainSkill.GetCoolDownAmount();
        }


    }

    /// <summary>
    /// Focus, chain and help attack states keep their chosen target. Other states search for the
    /// nearest potential enemy only when forced or when the choose-target timer is ready, and
    /// return the cached mTarget in between.
    /// </summary>
    public override GameUnit GetTarget(bool force = false)
    {
        if (mActState == EActState.FOCUS_ATTACK || mActState == EActState.CHAIN || mActState == EActState.HELP_ATTACK)
        {
            return mTarget;
        }

        if (force || (mChooseTargetPlayerTimer.Ready2()))
        {
            float dist = float.MaxValue;

            GameUnit target = null;

            foreach (GameUnit unit in GetAllPotentialEnemies())
            {
                // Full distance is used to rank enemies. On a tie the earlier enemy in the list
                // wins, because only a strictly smaller distance replaces it.
                float curDist = (unit.GetTransform().position - GetTransform().position).magnitude;
                if (curDist < dist)
                {
                    dist = curDist;

                    target = unit;
                }
            }

            if (target != null)
            {
                mTarget = target;
                return target;
            }
            else
            {
                // When nothing is found, null is returned but mTarget keeps its old value.
                return null;
            }
        }
        else
        {
            return mTarget;
        }
    }

    // many soldiers can manual selecting focus target, and temple-attacking them all!!!
    public override void OnFocusAttack(GameUnit target)
    {
        if (target == null)
        {
            return;
        }

        if (mActState == EActState.NORMAL)
        { 
            mTarget = target;
            SetActState (EActState.FOCUS_ATTACK);
        }
        else if (mActState == EActState.FOCUS_ATTACK)
        {
            if (mTarget == target)
            {
                mTarget = null;
                SetActState (EActState.NORMAL);
                StartIdle();
            }
            else
            {
                mTarget = target;
            }
        }
    }

    public override void OnHeal(GameUnit caster, float heal, BuffInfo[] buff = null)
    {
        if (!IsDead())
        {
            // The previous heal effect is removed first, so repeated heals never stack effects.
            VFXManager.GetInstance().DeleteObject(mHealVfxObject);
            if(buff == null)
            {
                mHealVfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Preist_Heal", entityTransform, new Vector3(0f, 2.0f, 0f), entityTransform.forward, 2f, true, false);
            }
            else
            {
                mHealVfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zompriest_superheal", entityTransform, new Vector3(0f, 2.0f, 0f), entityTransform.forward, 2f, true, false);
            }
            base.OnHeal(caster, heal, buff);
        }
    } 

    /// <summary>
    /// Remote copies always show the plain heal effect, whatever buffs came with the heal.
    /// </summary>
    public override void ReplicateOnHeal(GameUnit caster, short addedHp, BuffInfo[] buffs, int hp)
    {
        VFXManager.GetInstance().DeleteObject(mHealVfxObject);

        // healing visual effect
        mHealVfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Preist_Heal", entityTransform, new Vector3(0f, 2.0f, 0f), entityTransform.forward, 2f, true, false);

        base.ReplicateOnHeal (caster, addedHp, buffs, hp);
    }

    /// <summary>
    /// When a focused target dies, the assistant drops back to normal targeting.
    /// </summary>
    public override void OnKill(GameUnit unit)
    {
        if (mActState == EActState.FOCUS_ATTACK && unit == mTarget)
        {
            Debug.Log("change back to normal state.");
            SetActState(EActState.NORMAL);
        }
    }

    public override void StartIdle()
    {
        SetState(ASSISTANT_IDLE_STATE, true);
    }

    public void StartAssistantFollow()
    {
        SetState(ASSISTANT_FOLLOW_STATE, true);
    }

    public void LeaveBattleField()
    {
        SetState(ASSISTANT_LEAVE_STATE, true);
    }

    // logic for dead
    public override void StartDead()
    {
        // Only the local side reports the death to the server, hides the skill button and frees
        // the leader's position slot. Every copy removes its team skills from other units and
        // records deathTime.
        base.StartDead();

        if (IsLocal())
        {
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                PlayerOnDeadRequest request = new PlayerOnDeadRequest(this, false);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }

            if (AssistantSkillButton != null)
                AssistantSkillButton.SetActive(false);
            BecomeDangerous(false);

            mLeader.ReleasePositionSlot(this);
        }

        EndTeamSkill();
        deathTime = System.DateTime.Now;
    }

    /// <summary>
    /// Copies persistent data into the save record. A dead assistant is marked not ready and its
    /// revive timer starts from now.
    /// </summary>
    public void Write(ref SerializedAssistant serializedAssistant)
    {
        serializedAssistant.mType = (byte)CreatureType;
        serializedAssistant.mNameId = mNameId;
        serializedAssistant.mName = Name;
        serializedAssistant.mLevel = Level;
        serializedAssistant.mExperience = (int)Experience;
        serializedAssistant.mTeamSkill = (byte)mTeamSkillName;
        serializedAssistant.mColorTeamSkill = (byte)mColorTeamSkillName;
        serializedAssistant.mEquipments.DeepCopy(mEquipments);
        serializedAssistant.isReadyToFight = (Hp != 0);
        serializedAssistant.mStarsLevel = mStarsLevel;

        if (Hp == 0)
        { 
            serializedAssistant.mReviveTimeMange.deathTime = System.DateTime.Now;
            serializedAssistant.isReadyToFight = false;
        }

    }

    /// <summary>
    /// Restores from a save record. Equipment and star level are copied before
    /// UpdateCreatureAbilities. HP, attack and defence then come from the record's parameters, and
    /// HP starts full. The weapon refresh comes before the equipment's own Init.
    /// </summary>
    public void Read(SerializedAssistant serializedAssistant)
    {
        mSerializedRole = serializedAssistant;

        mNameId = serializedAssistant.mNameId;
        Name = serializedAssistant.mName;
        Level = serializedAssistant.mLevel;
        Experience = serializedAssistant.mExperience;

        mTeamSkillName = (ESkillType)serializedAssistant.mTeamSkill;
        mColorTeamSkillName = (ESkillType)serializedAssistant.mColorTeamSkill;

        mEquipments.DeepCopy(serializedAssistant.mEquipments);
        mStarsLevel = serializedAssistant.mStarsLevel;
        UpdateCreatureAbilities();
        Hp = MaxHp = serializedAssistant.GetParam(EParamName.HP);
        AttackPower = serializedAssistant.GetParam(EParamName.ATTACK);
        BaseDefensePower = serializedAssistant.GetParam(EParamName.DEFENSE);
        RefreshWeapon();   
        mEquipments.Init();

        // The local side needs the HUD portrait from InitSoldierHud to exist at this point,
        // because soldierUiObj is used without a null check.
        if (IsLocal())
        {
            UISprite iconSpirite = soldierUiObj.transform.FindChild("Icon").GetComponent<UISprite>();
            SetHeadPortrait(iconSpirite, CreatureType);
        }

    }   

    protected void UpdateSkillIcon()
    {

        // Like InitSoldierHud, only the first two local assistant slots have a skill sprite to
        // update.
        if (IsLocal())
        {
            byte assistantIndex = LocalPlayer.GetInstance().GetAssistantIndex(this);
            if (assistantIndex == 1 || assistantIndex == 2)
            {
                if (ChainSkill != null && mSkillSprite != null)
                    mSkillSprite.spriteName = GetSkillIcon(ChainSkill.SkillType);
            }
        }
    }

    public void LevelUpSkillInfo(ESkillType skillType, int level)
    {
        // Skills this creature does not have are ignored, and nothing is added.
        if (mSkillList.ContainsKey(skillType))
        {
            CreatureSkillInfo skillInfo = CreatureParameter.GetInstance().GetSkillInfo(mCreatureType, skillType);
            mSkillList[skillType].Upgrade(skillInfo, level);
        }
    }

    /// <summary>
    /// Swaps the weapon and hat models, then rebuilds colliders for the new models. It then sets
    /// the weapon's skill as the active skill and raises that skill to the weapon level.
    /// </summary>
    public void RefreshWeapon()
    {
        // weapon skill
        ESkillType InitiativeSkillType = mEquipments.GetWeaponSkill();

        // change weapon
        GameWorld.ChangeWeapon(entityObject, mEquipments.GetWeaponType());
        GameWorld.ChangeHat(entityObject, mEquipments.GetHatType());

        InitCollider();

        // set initiative skill
        this.InitiativeSkillType = InitiativeSkillType;
        SetInitiativeSkillType(InitiativeSkillType);

        LevelUpSkillInfo(InitiativeSkillType, mEquipments.GetWeaponLevel());

        // check skill type
        if (InitiativeSkillType <= ESkillType.TeamSkillNone || ESkillType.TeamMasterSkill <= InitiativeSkillType)
        {
            Debug.LogWarning("++++++++++++++++ Wrong Skill Type " + InitiativeSkillType);
        }
    }

    // learn team skill
    public void LearnTeamSkill()
    {
        // Only missing skills are rolled, so a team skill that was loaded or learned earlier is
        // kept.
        if (mTeamSkillName == 0 || mTeamSkillName == ESkillType.TeamSkillNone)
            mTeamSkillName = TeamSkill.sCreateTeamSkill(this);
        if (mColorTeamSkillName == 0 || mColorTeamSkillName == ESkillType.TeamSkillNone)
            mColorTeamSkillName = TeamSkill.sCreateColorSkill();
    }

    // apply team skill
    public void StartTeamSkill()
    {
        if (mTeamSkillName != 0 && mTeamSkillName != ESkillType.TeamSkillNone)
        {
            TeamSkill.sApplyTeamSkill(mTeamSkillName, this);
        }

        if (mColorTeamSkillName != 0 && mColorTeamSkillName != ESkillType.TeamSkillNone)
        {
            TeamSkill.sApplyTeamSkill(mColorTeamSkillName, this);
        }
    }

    // remove other assistants of team skill
    public void EndTeamSkill()
    {
        GameUnit[] units = mLeader.GetAllUnits();

        foreach (GameUnit unit in units)
        {
            if (unit != this)
            {
                if (unit.mPassiveSkillManager.IsExist(this.mTeamSkillName))
                {
                    unit.mPassiveSkillManager.RemoveSkill(this.mTeamSkillName, this);
                }

                if (unit.mPassiveSkillManager.IsExist(this.mColorTeamSkillName))
                {
                    unit.mPassiveSkillManager.RemoveSkill(this.mColorTeamSkillName, this);
                }
            }
        }
    }

    /// <summary>
    /// An assistant belongs to whoever controls its leader. Without a leader it counts as local.
    /// </summary>
    public override bool IsLocal()
    {
        if (mLeader != null)
        {
            return mLeader.IsLocal();
        }

        return true;
    }

    /// <summary>
    /// In multiplayer, the local side applies every state and sends all but hit reactions to the
    /// server. A remote copy applies locally only its first state, hit reactions and idle states;
    /// other states come from the network through SwitchState.
    /// </summary>
    public override void SetState(CreatureState state, bool needSwitchConditionState = true, EActState startActState = EActState.NONE)
    {
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
           // Hit reaction states are decided on each side from damage, so they are never sent.
           bool dontsendToServer = state == BEHIT_STATE || state == STUN_STATE || state == GET_DOWN_STATE
                                    || state == FLOATING_STATE || state == LYING_STATE || state == GET_UP_STATE;
            if (IsLocal()) 
            {
                if (!dontsendToServer)
                {
                    AssistantStateSwitchRequest request = new AssistantStateSwitchRequest(this, state);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
                base.SetState(state, needSwitchConditionState, startActState);
            }
            else
            {
                bool isIdleState = (state == ASSISTANT_IDLE_STATE || state == IDLE_STATE || state == ASSISTATN_BORN_IDLE);

                if (mState == null || dontsendToServer || isIdleState) 
                {
                    base.SetState(state, needSwitchConditionState, startActState);
                }
            }
        }
        else
            base.SetState(state, needSwitchConditionState, startActState);
    }

    /// <summary>
    /// Sets the state without the network filtering of SetState. The sync path uses it to apply
    /// states received for remote copies.
    /// </summary>
    public void SwitchState(CreatureState state)
    {
        base.SetState(state);
    }

    public override void StartStun()
    {
        base.StartStun();
    }

    public override void StartBeFloatingHit()
    {
        base.StartBeFloatingHit();
    }

    public override int GetUserID()
    {
        if (mLeader != null)
        {
            return mLeader.GetUserID();
        }

        return -1;
    }

    // 255 is monster
    public override byte GetAssistantID()
    {
        if (mLeader != null)
        {
            return mLeader.GetAssistantIndex(this);
        }

        return 255;
    }

    public override void OnBeHitEnd()
    {
        // Restarts the grace timer in Update, so a remote copy is not snapped to the synced
        // position right after a hit ends.
        mNeedMove = true;
        mLastHitTime = Time.time;
    }

    // re spawn at player position (in disable mode)
    public void ReSpawnAtPoint()
    {
        isDeadLying = false;
        // Runs before the null check, so the skill becomes ready even when the entity has no
        // transform.
        ChainSkill.FinishCoolDown();
        // reset data
        if (entityTransform != null)
        {
            mLeader.RetachAssistantPosition(this);
            SetState(ASSISTATN_BORN_IDLE, true);
            ChangeHp(MaxHp);
            Show();
            if (AssistantSkillButton != null)
            {
                AssistantSkillButton.SetActive(true);
                mSkillSprite.spriteName = GetSkillIcon(ChainSkill.SkillType);
            }

            if (soldierUiObj != null)
                soldierUiObj.SetActive(true);

            // syn
            interpolation.Clean();

            byte stateId;
            // Priests report their own idle state in the transform update, and all other types
            // report the born idle state.
            if (mCreatureType == ECreatureType.PRIEST_ZOMBIE)
            {
                stateId = AssistantStateTable.GetStateId(PRIEST_IDLE_STATE);
            }
            else
            {
                stateId = AssistantStateTable.GetStateId(ASSISTATN_BORN_IDLE);
            }

            UpdateTransform(GetPosition(), entityTransform.eulerAngles.y, TimeManager.GetInstance().NetworkTime, stateId);

            mAdditiveColorVary.Reset();
        }
    }

    /// <summary>
    /// Hides the assistant and makes it inactive. It also ends all skills and clears the repeat,
    /// hit and team combo flags, so nothing carries over into flag mode.
    /// </summary>
    public virtual void EnterFlagMode()
    {
        Hide();
        mIsActive = false;

        if (soldierUiObj != null)
            soldierUiObj.SetActive(false);

        if (AssistantSkillButton != null)
        {
            AssistantSkillButton.SetActive(true);
        }

        foreach (ICharacterSkill skill in mSkillList.Values)
        {
            skill.End();
        }

        skillAgain = false;
        isCanBeHit = false;
        IsInTeamCombo = false;
    }

    /// <summary>
    /// Respawns only while the leader is playing, but makes the assistant active either way.
    /// </summary>
    public void ExistFlagMode()
    {
        if (mLeader != null && mLeader.InPlayingState())
        {
            ReSpawnAtPoint();
        }

        mIsActive = true;
    }

    public RoleBase.Race GetRoleType()
    {
        return RoleBase.RaceType(mCreatureType);
    }

    public override void ResetAttack(ESkillType skill)
    {
        base.ResetAttack(skill);

        InputFireTriggered = false;
    }

    /// <summary>
    /// Maps a skill to the HUD sprite name for its icon. Unknown skills give an empty string, which
    /// leaves the sprite without a name.
    /// </summary>
    public static string GetSkillIcon(ESkillType skill)
    {
        switch (skill)
        {
            case ESkillType.ShieldBash:
                return "Shield Bash";
            case ESkillType.DeadlyBash:
                return "Deadly Bash";
            case ESkillType.ClawDance:
                return "Claw dance";
            case ESkillType.WildDance:
                return "Wild dance";
            case ESkillType.SwordBlast:
                return "Sword blast";
            case ESkillType.SuperBlast:
                return "Super blast";
            case ESkillType.PenetratingShot:
                return "Penetrating shot";
            case ESkillType.BreakingShot:
                return "Breaking shot";
            case ESkillType.RapidShoot:
                return "Rapid shoot";
            case ESkillType.RapidCannon:
                return "Rapid cannon";
            case ESkillType.VenomSpray:
                return "Multi spray";
            case ESkillType.FirePillar:
                return "Fire pillar";
            case ESkillType.HealingPulse:
                return "Healing pulse";
            case ESkillType.HealingShield:
                return "Super heal";
            case ESkillType.DeathImpact:
                return "Death impact";

            case ESkillType.TeamFerocitySkill:
                return "Ferocity";
            case ESkillType.TeamClosefighterSkill:
                return "Close fighter";
            case ESkillType.TeamIronBonesSkill:
                return "Iron bones";
            case ESkillType.TeamStrongSkill:
                return "Strong";
            case ESkillType.TeamThornsSkill:
                return "Thorns";
            case ESkillType.TeamFollowUpSkill:
                return "Follow up";
            case ESkillType.TeamEagleEyesSkill:
                return "Eagle eyes";
            case ESkillType.TeamQuickSkill:
                return "Quick";
            case ESkillType.TeamMadSkill:
                return "Mad";
            case ESkillType.TeamEnduringSkill:
                return "Enduring";
            case ESkillType.TeamGoldFinderSkill:
                return "Gold finder";
            case ESkillType.TeamHardSkinSkill:
                return "Hard skin";
            case ESkillType.TeamSelfconfidentSkill:
                return "Self-confident";
            case ESkillType.TeamFocusSkill:
                return "Focus";
            case ESkillType.TeamResistenceSkill:
                return "Resistence";
            case ESkillType.TeamDoubleHitsSkill:
                return "Doulbe hits";
            case ESkillType.TeamVampirismSkill:
                return "Vampirism";
            case ESkillType.TeamRageSkill:
                return "Rage";
            case ESkillType.TeamStruggleSkill:
                return "Struggle";
            case ESkillType.TeamMasterSkill:
                return "Tame";

            case ESkillType.WhirlWindBlade:
                return "Whirlwind blade";
            case ESkillType.BloodySlash:
                return "Bloody slash";
            case ESkillType.ShockingHit:
                return "Shocking hit";
            case ESkillType.CurvedArrow:
                return "Curved arrow";
            case ESkillType.ClusterGrenade:
                return "Cluster Grenade";
            case ESkillType.DeadlyVenom:
                return "Deadly venom";
            case ESkillType.FireShield:
                return "Fire shield";
            case ESkillType.DevilCurse:
                return "Devil curse";
            case ESkillType.Infect: 
                return "Devil claw";
            case ESkillType.Command: 
                return "Command";
            case ESkillType.Force: 
                return "Force";
            case ESkillType.Spray:      
                return "Spray";
            case ESkillType.Drive: 
                return "Drive";
            case ESkillType.Morale:     
                return "Morale";					
            case ESkillType.Inspire: 
                return "Inspire";
            case ESkillType.Reckless: 
                return "Reckless";
            case ESkillType.SharpTeeth:    
                return "Sharp teeth";				
            case ESkillType.CrazyRush: 
                return "Crazy rush";
            case ESkillType.BloodThirsty: 
                return "Bloodthirsty";
            case ESkillType.Venom: 
                return "Venom";					
            case ESkillType.AllAttack:    
                return "All attack";				
            case ESkillType.Horror: 
                return "Horror";
            case ESkillType.Carrion:   
                return "Carrion";				
            case ESkillType.Fart: 
                return "Fart";
            case ESkillType.BodyOdour: 
                return "Body odour";					
            case ESkillType.Encourage:    
                return "Encourage";				
            case ESkillType.Berserker: 
                return "Berserker";


            // new zombie online PK skill
            case ESkillType.Online_CrazyRush: 
                return "big_dash";  

            case ESkillType.Online_CurvedShot: 
                return "big_shoot";  

            case ESkillType.Online_PoisonGas: 
                return "big_shake";

            default:
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// Default icon per zombie type, used before a weapon skill is set. Types with no entry give an
    /// empty string.
    /// </summary>
    public static string GetDefaultSkillIcon(ECreatureType type)
    {
        switch (type)
        {
            case ECreatureType.SOLDIER_ZOMBIE:
                return GetSkillIcon(ESkillType.ShieldBash);
            case ECreatureType.SLAYER_ZOMBIE:
                return GetSkillIcon(ESkillType.SwordBlast);
            case ECreatureType.ZEALOT_ZOMBIE:
                return GetSkillIcon(ESkillType.ClawDance);
            case ECreatureType.ARCHER_ZOMBIE:
                return GetSkillIcon(ESkillType.PenetratingShot);
            case ECreatureType.RIFLEMAN_ZOMBIE:
                return GetSkillIcon(ESkillType.RapidShoot);
            case ECreatureType.POISONSAC_ZOMBIE:
                return GetSkillIcon(ESkillType.VenomSpray);
            case ECreatureType.FIREMAGE_ZOMBIE:
                return GetSkillIcon(ESkillType.FirePillar);
            case ECreatureType.PRIEST_ZOMBIE:
                return GetSkillIcon(ESkillType.HealingPulse);
            case ECreatureType.LICH_ZOMBIE:
                return GetSkillIcon(ESkillType.DeathImpact);
            default:
                break;
        }

        return string.Empty;
    }

    // -----------------------------------------------
    public static string GetCarerrIcon(ECreatureType type)
    {
        switch (type)
        {
            case ECreatureType.SOLDIER_ZOMBIE:
                return "Soldier";
            case ECreatureType.SLAYER_ZOMBIE:
                return "Slayer";
            case ECreatureType.ARCHER_ZOMBIE:
                return "Archer";
            case ECreatureType.RIFLEMAN_ZOMBIE:
                return "Rifleman";
            case ECreatureType.FIREMAGE_ZOMBIE:
                return "Fire mage";
            case ECreatureType.PRIEST_ZOMBIE:
                return "Priest";
            case ECreatureType.POISONSAC_ZOMBIE:
                return "Poison sac";
            case ECreatureType.LICH_ZOMBIE:
                return "Lich";
            case ECreatureType.ZEALOT_ZOMBIE:
                return "Zealot";
            default:
                break;
        }

        Debug.LogError("No Career icon for creature type: " + type);
        return string.Empty;
    }

    /// <summary>
    /// Maps a zombie to the last type of its group (warriors to zealot, rangers to poisonsac, magic
    /// to lich) using enum order. Those three, and anything past the lich, return CREATURE_NONE.
    /// </summary>
    public static ECreatureType GetTransformType(ECreatureType type)
    {
        // Relies on enum order. Following the summary above, a warrior type before the zealot maps
        // to ZEALOT_ZOMBIE, and the zealot itself maps to CREATURE_NONE.
        if (type <= ECreatureType.ZEALOT_ZOMBIE)
        {
            return type == ECreatureType.ZEALOT_ZOMBIE ? ECreatureType.CREATURE_NONE : ECreatureType.ZEALOT_ZOMBIE;
        }
        else if (type <= ECreatureType.POISONSAC_ZOMBIE)
        {
            return type == ECreatureType.POISONSAC_ZOMBIE ? ECreatureType.CREATURE_NONE : ECreatureType.POISONSAC_ZOMBIE;
        }
        else if (type < ECreatureType.LICH_ZOMBIE)
        {
            return ECreatureType.LICH_ZOMBIE;
        }

        return ECreatureType.CREATURE_NONE;
    }

    /// <summary>
    /// Makes this assistant the current combo unit. The other assistant, if it is playing, and the
    /// leader end their combos, and the position of the previous combo unit is saved before the
    /// current one is replaced. CurrentComboGameUnit must already be set when this runs.
    /// </summary>
    public override void OnStartComboAttack()
    {
        base.OnStartComboAttack();

        // the other assistant of the leader
        Assistant assistant = mLeader.GetAnotherAssistant(this);
        if (assistant != null && assistant.InPlayingState())
        {
            assistant.EndComboAttack();
        }
        mLeader.EndComboAttack();

        GameUnit.PreviousComboGameUnitPosition = 
            GameUnit.CurrentComboGameUnit.GetPosition();
        GameUnit.CurrentComboGameUnit = this;
    }

    /// <summary>
    /// Does nothing for a skill this creature lacks, so the previous active skill stays.
    /// </summary>
    public void SetInitiativeSkillType(ESkillType skillType)
    {
        if (mSkillList.ContainsKey(skillType))
        {
            SetSkill(mSkillList[skillType]);
        }
    }

    /// <summary>
    /// Tries the follow offset turned around the leader in 45° steps, from 0° to 315°. It takes the
    /// first point that has floor within 5 units below it and a clear line from the leader. If none
    /// passes, the assistant does not move.
    /// </summary>
    public void TeleportToPlayer()
    {
        float angleOffset = 45f;

        // rotate the distance to get a new point to raycast 
        for (int i = 0; i < 8; ++i)
        {
            Vector3 newFollowPosition = Quaternion.Euler(0, i * angleOffset, 0) * (mFollowTransfrom.position - mLeader.GetPosition()) + mLeader.GetPosition();

            // The ray starts one unit above the point so it can hit floor level with the point
            // itself.
            if (Physics.Raycast(newFollowPosition + Vector3.up, new Vector3(0, -5f, 0), 5f, 1 << PhysicsLayer.DEFAULT))
            {
                Vector3 leaderToPt = newFollowPosition - mLeader.GetPosition();

                // no obstacle between the position and leader
                if (!Physics.Raycast(mLeader.GetPosition() + Vector3.up, leaderToPt, leaderToPt.magnitude + 3f, 1 << PhysicsLayer.DEFAULT))
                {
                    this.entityTransform.position = newFollowPosition;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Local copies go idle through the normal path. Remote copies take the last synced state
    /// instead, unless it is a hit reaction, which is decided on each side.
    /// </summary>
    public override void SyncStartIdle()
    {
        if (IsLocal())
        {
            StartIdle();
        }
        else
        {
            CreatureState tmpState = AssistantStateTable.GetState(this.interpolation.StateId);
            if (tmpState != GET_DOWN_STATE && tmpState != FLOATING_STATE && tmpState != LYING_STATE && tmpState != GET_UP_STATE
                && tmpState != BEHIT_STATE)
            {
                SwitchState(tmpState);
            }
        }
    }
}
