/*
 * Common behaviour for enemy creatures. Targets come from the hatred table that OnHit and
 * ChooseRandomTarget fill, with the nearest playing player as the fallback, and
 * RemoveEnemyCheckHitTimer drops entries. Most enemy types spawn hidden behind a birth effect and
 * start updating only after InvisibleTimeAfterBorn. Skills pass through a charge phase: CastSkill
 * enters PRESKILL_STATE, StartPreSkill starts a timed bar, and CastRealSkill performs the base
 * cast. Hit and floating reactions are limited to skill damage while the enemy is charging,
 * casting or upgraded.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Enemy : Creature {
    public bool IsVisibleAfterBorn = true;
    public static float InvisibleTimeAfterBorn;
    private float mInitTime;

    public static CreatureState ENEMY_BORN_IDLE = new EnemyBornIdleState();
    private int mAttackId = 0;

    public static CreatureState PRESKILL_STATE = new EnemyPreSkillState();

    private float mPreSkillStartTime;
    private float mPreSkillInterval;
    private GameObject mPreSkillGO;
    private UIPreSkillProgressBar mSkillProgressBar;
    private bool mIsPreSkillFinished;

    protected float mMarkMoveSpeed;

    /// <summary>
    /// Static, so Ready and Do on it gate skill casts for all enemies together.
    /// </summary>
    public static Timer mShareSkillTimer = new Timer(1.0f);

    public Enemy()
    {
        GameUnitType = EGameUnitType.ENEMY;
    }

    public override GameUnit GetTarget(bool force = false)
    {
        // Between re-evaluations the cached mTarget is returned as is, even if that player has
        // since stopped playing.
        if (force || mChooseTargetPlayerTimer.Ready2())
        {
            mTarget = null;
            List<GameUnit> mPlayerList = GameWorld.GetInstance().GetPlayerList();

            if (mHatredFromPlayers.Count > 0)
            {
                // step 1 - 取仇恨值最高的有效玩家作为目标.
                float maxHatdred = -1;

                // Starting from -1 lets any non-negative hatred win; on equal values the entry met
                // first in enumeration stays, and players not in playing state are skipped.
                foreach (var iter in mHatredFromPlayers)
                {
                    if (iter.Value > maxHatdred && iter.Key.InPlayingState())
                    {
                        maxHatdred = iter.Value;
                        mTarget = iter.Key;
                    }
                }
            }

            // Runs when no hatred entry qualifies, and picks the closest valid player in playing
            // state by straight-line distance.
            if (mTarget == null && mPlayerList.Count > 0)
            {
                // step 2 - 获取最近的GameUnit.
                float distance = float.MaxValue;
                foreach (var gameUnit in mPlayerList)
                {
                    if (gameUnit.IsValid())
                    {
                        float d = Vector3.Distance(gameUnit.GetPosition(), GetPosition());
                        if (d < distance && gameUnit.InPlayingState())
                        {
                            distance = d;
                            mTarget = gameUnit;
                        }
                    }
                }
            }

            return mTarget;
        }
        else
        {
            return mTarget;
        }
    }

    protected Dictionary<GameUnit, float> mHatredFromPlayers = new Dictionary<GameUnit, float>();

    public override void ChooseRandomTarget()
    {
        List<GameUnit> mPlayerList = GameWorld.GetInstance().GetPlayerList();

        if (mPlayerList.Count > 0)
        {
            int index = Random.Range(0, mPlayerList.Count);
            var gameUnit = mPlayerList[index];
            // A new entry starts at 0.1 and is then raised, so the first random pick yields 0.2
            // and each later pick adds 0.1.
            if (!mHatredFromPlayers.ContainsKey(gameUnit))
            {
                mHatredFromPlayers.Add(gameUnit, 0.1f);
            }
            mHatredFromPlayers[gameUnit] += 0.1f;            
        }

      
    }


    public override void RemoveEnemyCheckHitTimer(GameUnit enemy)
    {
        base.RemoveEnemyCheckHitTimer(enemy);

        if (mHatredFromPlayers.ContainsKey(enemy))
        {
            mHatredFromPlayers.Remove(enemy);
        }
    }

    protected override void IncreaseChainValue(float hp)
    {
        // Ignores hp: each call adds a fixed 1.0 to the chain value.
        ChainManager.GetInstance().IncreaseValue(1.0f);
    }

    public override bool IsShareSkillTimerReady()
    {
        return mShareSkillTimer.Ready();
    }

    public override void ResetShareSkillTimer()
    {
        mShareSkillTimer.Do();
    }

    public override void Update()
    {
        // While hidden, neither base.Update nor UpdateCriticalOrPassive runs, so the enemy does
        // not act until it appears.
        if (IsVisibleAfterBorn)
        {
            base.Update();
            UpdateCriticalOrPassive();
        }
        else if (Time.time - mInitTime > Enemy.InvisibleTimeAfterBorn)
        {
            IsVisibleAfterBorn = true;
            entityObject.SetActive(true);

            if(mCreatureType == ECreatureType.PRIEST_ENEMY)
            {
                SetState(PRIEST_ENEMY_BORN_STATE, true);
            }
        }
    }

    public override void LateUpdate()
    {
        if (IsVisibleAfterBorn)
        {
            base.LateUpdate();
        }
    }

    protected virtual void LoadConfig() { }

    /**************************************/
    /*   component call back.             */
    /**************************************/
    public override void Init()
    {
        base.Init();
        GameUnitType = EGameUnitType.ENEMY;

        if (!IsNewState)    // 某些怪物状态机发生更改 可以在特定的动态中使用出生状态
        {
            // 怪物出生状态.
            SetState(ENEMY_BORN_IDLE, true);
        }

        ResetLocalPosition();

        // IsParameterImproved enemies are upgraded during Init; UpgradeToElite still checks the HP
        // ratio itself.
        if (IsParameterImproved)
        {
            UpgradeToElite();
        }

        // 出生特效.
        if (mCreatureType != ECreatureType.KNIGHT &&
            mCreatureType != ECreatureType.STONE_GIANT &&             
            mCreatureType != ECreatureType.AIR_ELEMENTAL &&             
            mCreatureType != ECreatureType.DRAGON &&             
            mCreatureType != ECreatureType.DEMOLISHER)
        {
            // These types start hidden with mInitTime set, and Update reveals them once
            // InvisibleTimeAfterBorn has passed; the five excluded types appear at once.
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_arcmage_move01", GetTransform(), Vector3.up * 3, GetTransform().forward, 4, false, false, 1.0f, 1.0f);
            IsVisibleAfterBorn = false;
            mInitTime = Time.time;
            entityObject.SetActive(false);
        }
    }

    public override List<GameUnit> GetFriendsByDistance(float distance)
    {
        // The shared list is cleared and refilled, so a returned list is overwritten by the next
        // call.
        mTempGameUnitList.Clear();
        
        foreach (var player in GameScene.GetInstance().GetEnemies().Values)
        {
            if (player.InPlayingState())
            {
                float d = Vector3.Distance(player.GetTransform().position, GetTransform().position);
                if (d < distance)
                {
                    mTempGameUnitList.Add(player);
                }
            }
        }

        return mTempGameUnitList;
    }

    public override bool CanChangeToHitState(DamageProperty dp)
    {
        if (CanStateChange(BEHIT_STATE))
        {
            // An enemy that is charging, casting or upgraded is knocked into the hit state only by
            // skill damage.
            if (mState == PRESKILL_STATE || IsInSkillState() || IsParameterImproved)
            {
                return dp.IsSkill();
            }
            else if (dp.IsEnemyCanChangeToHitState(mIsHitOnNormalCritical, mIsHitOnHelpAttack))
            {
                return true;
            }
        }

        return false;
    }

    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        if (CanStateChange(FLOATING_STATE))
        {
            if (IsInSkillState() || mState == PRESKILL_STATE || IsParameterImproved)
            {
                return dp.IsSkill();
            }
            return true;
        }
        return false;
    }

    public override void OnHeal(GameUnit caster, float heal, BuffInfo[] buffs = null)
    {
        if (!IsDead())
        {
            VFXManager.GetInstance().DeleteObject(mHealVfxObject);
            mHealVfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_ZomPreist_Heal", entityTransform, new Vector3(0, 2, 0), entityTransform.forward, 5, true);
            base.OnHeal(caster, heal, buffs);
        }
    }

    public override void OnHit(GameUnit unit, DamageProperty dp)
    {
        base.OnHit(unit, dp);
        if (unit != null && unit.InPlayingState() && unit.HatredScale > 0.0f)
        {
            if (!mHatredFromPlayers.ContainsKey(unit))
            {
                // Hatred grows by mDecreaseHP times the attacker's HatredScale, e.g. 40 × 1.5 adds
                // 60; attackers with scale 0, or not in playing state, add nothing.
                mHatredFromPlayers.Add(unit, mDecreaseHP * unit.HatredScale);
            }
            else
            {
                mHatredFromPlayers[unit] += mDecreaseHP * unit.HatredScale;
            }
        }
    
        // Loot drops whenever a hit leaves Hp at or below zero; experience is granted only when
        // the attacker is still playing.
        if (Hp <= 0)
        {
            LootManager.GetInstance().OnLoot(GetPosition(), this);

            if (unit != null && unit.InPlayingState())
            {
                KilledBy(unit);
            }
        }
    }

    public override void OnHitWithoutChangeState(DamageProperty dp)
    {
        // && binds tighter than ||, so skill hits always slow the animator, while normal attacks
        // do so only when EnemyAffected is set.
        if (CreatureParameter.GetInstance().EnemyAffected && dp.IsNormalAttack() || dp.IsSkill())
        {
            float rate = CreatureParameter.GetInstance().AnimatorSpeedWhenHit;
            float time = CreatureParameter.GetInstance().TimeOfAnimatorChange;
            mAnimationChangeSpeedBehaviour.ChangeSpeed(rate, time);
        }
    }

    private void KilledBy(GameUnit unit)
    {
        ResetLocalPosition();
        GameWorld w = GameWorld.GetInstance();

        int exp = 0;
        if (IsBoss())
        {
            // Bosses give experience by creature type, other enemies by their level.
            exp = w.CreatureParam.GetBossKilledExperience(CreatureType);
        }
        else
        {
            exp = w.CreatureParam.GetKilledExperience(Level);
        }
        w.AddExperiene(unit, exp);
    }

    public override void Deactivate()
    {
        // Removes this enemy from the scene table by Name and hides its progress bar before the
        // base deactivation.
        GameScene.GetInstance().RemoveEnemy(this.Name);
        if (mSkillProgressBar != null)
        {
            mSkillProgressBar.gameObject.SetActive(false);
            mSkillProgressBar = null;
        }

        base.Deactivate();
    }

    public bool IsLowerHp()
    {
        float hpPercent = HpPercent;
        return hpPercent < GameWorld.GetInstance().CreatureParam.m_LowerHpPercent;
    }

    public void DisableInfectColorVary()
    {
        StopChangeColor(EMainColorChange.COVERTING);
    }

    public void EnableInfectColorVary()
    {
        StartChangeColor(EMainColorChange.COVERTING);
    }

    #region working next version
    public void ResetLocalPosition()
    {
        if (RootTransform != null)
        {
            RootTransform.localPosition = Vector3.zero;
        }
        ChangeOutLineColor(Color.black);
    }

    public bool CanBeInfected()
    {
        return mCreatureType != ECreatureType.KNIGHT && mCreatureType != ECreatureType.STONE_GIANT && mCreatureType != ECreatureType.AIR_ELEMENTAL &&
               mCreatureType != ECreatureType.DRAGON && mCreatureType != ECreatureType.ARCHMAGE;
    }

    public void UpgradeToElite()
    {
        // Only enemies with a positive HP_IMPROVED_RATIO are refilled to MaxHp and given the
        // looping chain glow of AdditiveColorVary.
        if (GetParam(EParamName.HP_IMPROVED_RATIO) > 0)
        {
            Debug.Log("I'm Elite Monster");
            Hp = MaxHp;
            if (mAdditiveColorVary)
            {
                mAdditiveColorVary.StartChain();
            }
        }
    }
    #endregion

    public override void StartDead()
    {
        base.StartDead();
        // Every enemy death asks the local player for a blood-thirst heal.
        LocalPlayer.GetInstance().RestoreHpWithBloodThirsty();
    }

    public override void SetPhysicsEnable(bool enable)
    {
        if (enable)
        {
            // Enabled physics puts the body on ENEMY and the push object on ENEMY_COLLIDER;
            // disabled moves them to JUST_FLOOR and NO_COLLIDE.
            entityObject.layer = PhysicsLayer.ENEMY;
            if (mPushBehaviourObject != null)
                mPushBehaviourObject.layer = PhysicsLayer.ENEMY_COLLIDER;
        }
        else
        {
            entityObject.layer = PhysicsLayer.JUST_FLOOR;
            if (mPushBehaviourObject != null)
                mPushBehaviourObject.layer = PhysicsLayer.NO_COLLIDE;
        }
    }

    public virtual void Activate()
    {
    }

    public void SetAttackId(int id)
    {
        mAttackId = id;
    }

    public override Vector3 GetAttackPoint(Vector3 targetPoint)
    {
        // Melee enemies within twice their melee range spread around the target. The direction
        // from target to self is flattened and rotated by one of five angles chosen by mAttackId,
        // and one unit of it is added to the target point. For id 7, 7 % 5 = 2 selects 60 degrees.
        // Bosses and ranged enemies use the target point itself.
        if (!(IsBoss() || IsRanger()) && Vector3.Distance(GetPosition(), targetPoint) < GetParam(EParamName.MELEE_ATTACK_RANGE) * 2)
        {
            float[] angle = new float[] { 0, 30, 60, -30, -60 };
            Vector3 v = GetPosition() - targetPoint;
            v.y = 0;
            v.Normalize();
            Quaternion q = Quaternion.Euler(0, angle[mAttackId % angle.LongLength], 0);
            Vector3 direction = q * v;
            direction.Normalize();
            return targetPoint + direction;
        }
        else
        {
            return targetPoint;
        }
    }

    #region PreSkill
    public virtual void StartPreSkill()
    {
        mIsPreSkillFinished = false;
        mPreSkillStartTime = Time.time;
        // The charge lasts EnemyPreCastSkillTime, and the effect object gets that same lifetime.
        // The target position is captured now, so the skill aims where the target stood when
        // charging began.
        mPreSkillInterval = GameWorld.GetInstance().CreatureParam.EnemyPreCastSkillTime;
        mPreSkillGO = VFXManager.GetInstance().CreateObject(PrefabName.PRE_CAST_SKILL_VFX, GetTransform(), Vector3.zero, GetTransform().forward, mPreSkillInterval, true, true, 1.0f, 1.0f);
        if (null != UIPreSkillProgressBarPanel.sInstance)
        {
            mSkillProgressBar = UIPreSkillProgressBarPanel.sInstance.GetOne();
        }

        if(Target != null)
        {
            TargetPosition = Target.GetPosition();
        }

        ShowSkillProgress();
    }

    public virtual void EndPreSkill(CreatureState NextState)
    {
        VFXManager.GetInstance().DeleteObject(mPreSkillGO);
        mPreSkillGO = null;

        if (mSkillProgressBar != null)
        {
            mSkillProgressBar.gameObject.SetActive(false);
            mSkillProgressBar = null;
        }

        // Looks half a unit beyond the captured target position, along the line from the enemy.
        TargetLookPosition = TargetPosition + (TargetPosition - GetPosition()).normalized * 0.5f;
    }

    public bool IsPreSkillReady()
    {
        // Strict comparison: with a 1.5 s interval the charge is ready only once more than 1.5 s
        // have passed.
        return Time.time - mPreSkillStartTime > mPreSkillInterval;
    }

    public void ShowSkillProgress()
    {
        if (mSkillProgressBar != null)
        {
            // E.g. 0.75 s into a 1.5 s charge gives 0.5; clamping keeps the bar full once the time
            // is exceeded.
            float progress = (Time.time - mPreSkillStartTime) / mPreSkillInterval;
            progress = Mathf.Clamp(progress, 0.0f, 1.0f);
            mSkillProgressBar.SetProgress(progress);

            Vector3 uipos = GetPosition() + Vector3.up;
            // The bar sits at the screen position of a point one unit above the enemy.
            Vector3 screenPos = LocalPlayer.GetInstance().GetScreenPos(uipos);
         
            mSkillProgressBar.transform.localPosition = screenPos;
            mSkillProgressBar.transform.localScale = Vector3.one;
        }
    }

    public override void CastSkill(EActState actState = EActState.NONE)
    {
        // Casting starts the charge only when a chain skill is set, and otherwise does nothing;
        // CastRealSkill performs the base cast afterwards.
        if (mChainSkill != null)
        {
            SetState(PRESKILL_STATE, true);
        }
    }

    public void CastRealSkill()
    {
        base.CastSkill();
    }

    public virtual void UpdatePreSkill()
    {

    }
    #endregion
}
