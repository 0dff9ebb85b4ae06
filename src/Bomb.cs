/*
 * Implements a timed bomb unit whose behaviour lives in shared state objects. After the manager
 * calls Init, Set and StartCount, Update forwards to the current state. The idle state shows a
 * per-second countdown, spins the bomb and, when the fuse runs out, asks the manager to remove it
 * by uid. The move state slides the bomb by a decaying impulse and switches to explode when the
 * fuse runs out. The explode state calls Explode each frame to hit nearby tracked units once each
 * within a short window, then queues the bomb for release.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Bomb : GameUnit
{
    public Bomb()
    {
        GameUnitType = EGameUnitType.BOMB;

        mIsCanbeHit = true;
    }

    /// <summary>
    /// These state instances are static and shared by every bomb, so a state must keep no per-bomb
    /// data and works only through the Bomb passed in; SetState compares against them by reference.
    /// </summary>
    public static BombState BOMB_IDLE_STATE = new BombIdleState();
    public static BombState BOMB_MOVE_STATE = new BombMoveState();
    public static BombState BOMB_DISAPPEAR_STATE = new BombDisappearState();
    public static BombState BOMB_EXPLODE_STATE = new BombExplodeState();
    /// <summary>
    /// GetExplodeVFX indexes this array by the numeric DamageType, so a value outside 0 to 3 throws
    /// IndexOutOfRangeException.
    /// </summary>
    static string[] allVFXs = new string[]{"ZB_effect/vfx_bomb_halt", "ZB_effect/vfx_bomb_poison", "ZB_effect/vfx_bomb_slow", "ZB_effect/vfx_bomb_stun"};

    protected BombState mState;
    
    protected int mUId;
    public int PositionID;

    protected float mCountInterval;
    protected float mCountStartTime;
    /// <summary>
    /// Explosion window: Explode applies hits only while Time.time - mBombingStartTime is at most
    /// mBombingInterval, then queues the bomb for release.
    /// </summary>
    protected float mBombingInterval;
    protected float mBombingStartTime;
    public DamageType mDamageType;
    /// <summary>
    /// A single buff entry reused for every hit; MakeDamageToEnemy overwrites it per target and
    /// hands the same array to the DamageProperty.
    /// </summary>
    protected BuffInfo[] mBuffInfos;
    protected GameObject mTimeDisplay;
    protected Timer mDisplayTimer;
    protected int mDisplayCount;
    public Timer TakenTimer = new Timer(0.1f);
    
    /// <summary>
    /// Units already hit by this explosion, so each is damaged at most once; cleared by StartCount.
    /// </summary>
    protected List<GameUnit> mBombHitCheck = new List<GameUnit>();
    /// <summary>
    /// Current yaw in degrees; DoIdle adds rotateSpeed on each call, so the spin rate follows the
    /// frame rate.
    /// </summary>
    public float rotateAlongY;
    float rotateSpeed = 5;
    
    bool mUseTargetPosition;
    Vector3 mTargetPosition;
    bool mIsCanbeHit;
    
    public void SetTargetPosition(Vector3 targetPosition, bool useTargetPosition)
    {
        mTargetPosition = targetPosition;
        mUseTargetPosition = useTargetPosition;
    }
    
    //初始化参数
    public override void Init()
    {
        //每次Init的时候就把状态设为IDLE状态
        mState = BOMB_IDLE_STATE;
        mBombingInterval = 0.5f;
        mBombingStartTime = 0.0f;

        mBuffInfos = new BuffInfo[1];
        mBuffInfos[0] = new BuffInfo();
        mBuffInfos[0].Parameter1 = 0;
        mBuffInfos[0].Parameter2 = 0;
        mBuffInfos[0].Parameter3 = 0;
        mDamageType = DamageType.Damage_Halt;

        // Countdown HUD object taken from the pool; Hide, Destory and Deactivate return it and
        // null the field so it is not released twice.
        mTimeDisplay = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().RemotePlayerName);
        mDisplayTimer = new Timer(1);
        mDisplayCount = 0;

        mImpact = Vector3.zero;
    }

    public override void Update()
    {
        mState.Update(this);
    }

    public override void OnHit(GameUnit unit, DamageProperty dp)
    {
        Debug.Log("bomb OnHit " + dp.hitForce);
    }

    public override bool InPlayingState()
    {
        return entityObject != null && mState == BOMB_IDLE_STATE;
    }

    public void Moving()
    {
        // Offset is impact * deltaTime * 4, and the impulse decays toward zero by a factor of 10 *
        // deltaTime; for an impulse of 10 at deltaTime 0.02 the bomb moves 0.8 units and the
        // impulse drops to 8. Below 0.1 the impulse is snapped to zero.
        if (mImpact.magnitude > 0.1f && entityObject != null)
        {
            Vector3 offset = mImpact * Time.deltaTime * 4f;
            mImpact = Vector3.Lerp(mImpact, Vector3.zero, 10f * Time.deltaTime);
            if(mUseTargetPosition)
            {
                // MoveTowards caps the step at the distance left, so the bomb stops on the target
                // instead of passing it.
                entityObject.transform.position = Vector3.MoveTowards(entityObject.transform.position, mTargetPosition, offset.magnitude);
            }
            else
            {
                entityObject.transform.position += offset;
            }
        }
        else
        {
            mImpact = Vector3.zero;
        }

        // A moving bomb explodes on its own when the fuse runs out, and the explosion window
        // starts now.
        if (Time.time - mCountStartTime > mCountInterval)
        {
            SetState(BOMB_EXPLODE_STATE);
            mBombingStartTime = Time.time;
        }
    }

    public void DoIdle()
    {
        if (mTimeDisplay != null)
        {
            Vector3 pos = GetPosition() + Vector3.up * 1.5f;
            Vector3 displayPos = LocalPlayer.GetInstance().GetScreenPos(pos);
            mTimeDisplay.transform.localPosition = displayPos;
        }

        // On each display tick the label shows the count and decrements it; a 2.3 s fuse starts
        // the count at 3, so it shows 3, 2, 1 and 0, then stops at -1.
        if( mDisplayTimer.Ready() && mDisplayCount >= 0 && mTimeDisplay != null)
        {
            UILabel label = mTimeDisplay.GetComponentInChildren<UILabel>();
            label.text = string.Empty + mDisplayCount;
            mDisplayCount--;
            mDisplayTimer.Do();
        }
        
        //以下代码用于旋转炸弹
        Quaternion rotation = Quaternion.Euler(new Vector3(0,rotateAlongY,0));
        rotateAlongY += rotateSpeed;
        entityObject.transform.rotation = rotation;
        
        // An idle bomb whose fuse runs out does not enter the explode state; the manager finds it
        // by uid and calls Disappear. Without a manager this check repeats on every call.
        if (Time.time - mCountStartTime > mCountInterval)
        {
        	if( BombSlotManager.sInstance != null )
        	{
        		BombSlotManager.sInstance.Explode(mUId);
            }
        }
    }

    public void SetState(BombState state)
    {
        // The old state's End runs before the new state's Start; Init assigns mState directly, so
        // the first idle state is entered without its Start.
        if (mState != null)
        {
            mState.End(this);
        }

        mState = state;
        mState.Start(this);
        mIsCanbeHit = mState != BOMB_DISAPPEAR_STATE;
    }

    public void StartCount(float duration)
    {
        // Restarts the fuse and clears the hit list, so a reused bomb can hit the same units
        // again.
        mCountStartTime = Time.time;
        mCountInterval = duration;
        mDisplayCount = (int)Mathf.Ceil(duration);
        mDisplayTimer.SetTimer(1, true);
        mBombHitCheck.Clear();
    }

    public void EndBombing()
    {
    }

    public void Disappear()
    {
        SetState(BOMB_DISAPPEAR_STATE);
        mBombingStartTime = Time.time;
    }

    public void Explode()
    {
        // Within the window a tracked unit is skipped if it is not in play, its hit timer is not
        // ready, it was already hit, or it is at or beyond the explode range. After the window the
        // bomb queues itself for release; the manager removes it before it updates again, so this
        // runs once.
        if (Time.time - mBombingStartTime <= mBombingInterval)
        {
            foreach( GameUnit enemy in mCheckHitTimers.Keys )
            {
                if( !enemy.InPlayingState() )
                    continue;

                if( !CheckHitTimerReady(enemy))
                    continue;

                if( mBombHitCheck.Contains(enemy) )
                    continue;

                float distance = Vector3.Distance( enemy.GetPosition(), GetPosition() );
                if( distance>=(OnlineParameters.sInstance.GetBombExplodeRange()) )
                {
                    continue;
                }
                
                ResetCheckHitTimer(enemy);
                
                DamageProperty damageProperty = MakeDamageToEnemy(enemy, null);
                // Damage is truncated to an int, so 12.9 sends 12 and anything below 1 sends
                // nothing; the unit is still recorded as hit below.
                int damageInt = (int)(damageProperty.damage);
                // Hits are reported only in multiplayer; the result of OnHitNetwork is sent with a
                // zero hit position marked invalid.
                if(damageInt>0 && GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
                    byte hitResult = enemy.OnHitNetwork(this, damageProperty, damageInt);

                    Vector3 hitPosition = Vector3.zero;
                    bool isValidPos = false;

                    BombHitPlayerResquest request = new BombHitPlayerResquest(this, enemy, (short)damageInt, hitResult, isValidPos, hitPosition, damageProperty);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);

                    // 打击维纳斯
                    if (enemy.GameUnitType == EGameUnitType.PLAYER)
                    {
                        int enemyId = enemy.GetUserID();
                        int loseVenusNumInBomb = OnlineParameters.sInstance.GetVenusLoseNumWithBomb();
                        ThrowVenusRequest throwVenusRequest = new ThrowVenusRequest(loseVenusNumInBomb, enemyId, enemy.GetPosition());
                        GameApp.GetInstance().GetNetworkManager().SendRequest(throwVenusRequest);
                    }
                }
                
                mBombHitCheck.Add(enemy);
            }
        }
        else
        {
            BombSlotManager.sInstance.CleanBomb(this);
        }
    }

    public void Set(int uid, byte damageType)
    {
        // Clears any leftover impulse and binds the uid and damage type; the byte is cast straight
        // to DamageType, which also indexes the effect arrays.
        mImpact = Vector3.zero;
        mUId = uid;
        mDamageType = (DamageType)damageType;
    }

    public void SetImpact(Vector3 impact)
    {
        mImpact = impact;
    }

    public override int GetUserID()
    {
        return mUId;
    }

    //得到炸弹在网络上的assistant id
    public override byte GetAssistantID()
    {
        return NetworkID.BOMB_ASSISTID;
    }

    public override DamageProperty MakeDamageToEnemy(GameUnit target, ICharacterSkill skill)
    {
        // The push points from the bomb to the target; at equal positions Vector3.Normalize
        // returns zero, so there is no push. Each case fills only the debuff parameters its type
        // uses.
        DamageProperty damageProperty = DamageProperty.ShareProperty();
        
        BombParameter bombParameter = GameWorld.GetInstance().GetBombParameter();
        Vector3 dir = target.GetPosition() - GetPosition();

        damageProperty.skillType = ESkillType.CreatureMeleeAttack;
        damageProperty.IsFloatingAttack = false;
        damageProperty.IsCritical = false;
        damageProperty.IsHelpAttack = false;
        switch( this.mDamageType )
        {
            case DamageType.Damage_Halt:
            {
                HaltBombDamage haltBombDamage = bombParameter.m_HaltBombDamage;
                mBuffInfos[0].BuffType = EBuffType.Halt;
                mBuffInfos[0].Parameter1 = haltBombDamage.m_duration;
                mBuffInfos[0].Parameter2 = mBuffInfos[0].Parameter3 = 0;
                damageProperty.debuffs = mBuffInfos;
                damageProperty.damage = haltBombDamage.m_damage;
                damageProperty.hitForce = Vector3.Normalize(dir) * haltBombDamage.m_pushForce;
                break;
            }
            case DamageType.Damage_Poision:
            {
                PoisionBombDamage poisionBombDamage = bombParameter.m_PoisionBombDamage;
                mBuffInfos[0].BuffType = EBuffType.Poision;
                mBuffInfos[0].Parameter1 = poisionBombDamage.m_duration;
                mBuffInfos[0].Parameter2 = poisionBombDamage.m_damageInterval;
                mBuffInfos[0].Parameter3 = OnlineParameters.sInstance.m_bombParameter.m_PoisionBombDamage.m_damageBufPercent * target.GetOriginMaxHp();
                damageProperty.debuffs = mBuffInfos;
                // Poison damage scales with the target's original max HP: a percent of 0.1 on 500
                // HP gives 50 damage, and the buff's third parameter is scaled the same way.
                damageProperty.damage = poisionBombDamage.m_damagePercent * target.GetOriginMaxHp();
                damageProperty.hitForce = Vector3.Normalize(dir) * poisionBombDamage.m_pushForce;
                break;
            }
            case DamageType.Damage_SlowMove:
            {
                SlowMoveBombDamage slowMoveBombDamage = bombParameter.m_SlowMoveBombDamage;
                mBuffInfos[0].BuffType = EBuffType.SlowMove;
                mBuffInfos[0].Parameter1 = slowMoveBombDamage.m_duration;
                mBuffInfos[0].Parameter2 = slowMoveBombDamage.m_slowRatio;
                mBuffInfos[0].Parameter3 = slowMoveBombDamage.m_animationSlowRatio;
                damageProperty.debuffs = mBuffInfos;
                damageProperty.damage = slowMoveBombDamage.m_damage;
                damageProperty.hitForce = Vector3.Normalize(dir) * slowMoveBombDamage.m_pushForce;
                break;
            }
            case DamageType.Damage_Stun:
            {
                StunBombDamage stunBombDamage = bombParameter.m_StunBombDamage;
                mBuffInfos[0].BuffType = EBuffType.Stun;
                mBuffInfos[0].Parameter1 = stunBombDamage.m_duration;
                damageProperty.debuffs = mBuffInfos;
                damageProperty.damage = stunBombDamage.m_damage;
                damageProperty.hitForce = Vector3.Normalize(dir) * stunBombDamage.m_pushForce;
                break;
            }
            default:
                // An unknown damage type gives no debuff, zero damage and no push, so Explode
                // sends nothing for it.
                damageProperty.debuffs = null;
                damageProperty.damage = 0;
                damageProperty.hitForce = Vector3.zero;
                break;
        }
        
        return damageProperty;
    }
    
    public void Hide()
    {
        base.Hide();

        if( mTimeDisplay != null )
        {
            ObjectPool.sGetInstance().HUDDeallocate(mTimeDisplay);
            mTimeDisplay = null;
        }
    }

    public override void Destory()
    {
        base.Destory();

        if (mTimeDisplay != null)
        {
            ObjectPool.sGetInstance().HUDDeallocate(mTimeDisplay);
            mTimeDisplay = null;
        }
    }

    public override float GetFriction()
    {
        return OnlineParameters.sInstance.m_bombParameter.m_friction;
    }

    public override void Deactivate()
    {
        base.Deactivate();

        // The HUD label is returned to the pool before the reference is dropped.
        if (mTimeDisplay != null)
        {
            ObjectPool.sGetInstance().HUDDeallocate(mTimeDisplay);
        }
        mTimeDisplay = null;
    }
    
    public string GetExplodeVFX(){
        return allVFXs[(int)mDamageType];
    }
    
    /// <summary>
    /// Both setters ignore assignments; hittability comes only from SetState, and attack power is
    /// fixed at 1.
    /// </summary>
    public override bool isCanBeHit {
        get{
            return mIsCanbeHit;
        }
        set{}
    }

    public override float AttackPower
    {
        get { return 1; }
        set { }
    }

    public void TakenBy( LocalPlayer localPlayer )
    {
        localPlayer.SetBomb(mDamageType);
    }
}
