/*
 * Runs one pooled projectile from launch to impact. Restart configures it from a BulletInfo and
 * its gun element, and Update moves it each frame and checks for hits. A shot either flies to a
 * fixed point, on a raised two-leg path or a ballistic arc (MoveToTargetPosition), or flies freely
 * toward a unit or straight ahead through Move, optionally homing. Per-unit Timers in mHitTimer
 * space repeated hits by the skill's HitInterval, and the skill's AttackNum decides when hits end
 * the flight. Impact hides the bullet, parents it to the unit or explodes it. Restart must run
 * before Update, which reads entityObject without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Update moves and hit-checks only in Active and Active_Pass_target; Inactive follows a spent hit
/// budget or a wall hit, and Dead follows life expiry or Destory.
/// </summary>
public enum EBulletState
{
    Active,
    Inactive,
    Dead,
    /// <summary>
    /// Entered once the target point falls behind the bullet; after that Move stops steering toward
    /// it.
    /// </summary>
    Active_Pass_target//子弹经过目标
}
//子弹移动状态
public enum EBulletMoveState
{
    /// <summary>
    /// Used only when a fixed target point is given: Up climbs to a raised midpoint, then Aim runs
    /// a straight line through the target.
    /// </summary>
    Up,     //上升
    Aim,    //瞄准目标
    /// <summary>
    /// Ballistic arc whose launch velocity Restart computes from the target point and gravity.
    /// </summary>
    Parabola,//抛物线
    None
}
/// <summary>
/// Instances are reused: Destory nulls entityObject, so the next Restart takes a new object from
/// the pool.
/// </summary>
public class Bullet : GameEntity//这个类代表一个游戏内单位子弹
{
    //子弹挂掉的行为
    private EHitAction mHitAction;
    //爆炸半径
    private float mExplosionRadius;
    //爆炸特效
    private string mExplosionPrefabName;
    //爆炸声音
    private ESoundName mExplosionSound;
    //是否按照抛物线的方式运动
    private bool mIsParabola;

    //旋转速度
    private float mParabolaRotationSpeed;

    /// <summary>
    /// Units per second, used for Translate, for MoveTowards and as the horizontal speed of the
    /// arc.
    /// </summary>
    private float m_speed = 1f;
    //是否是永远追踪目标
    private bool mIsFocusTarget;

    /// <summary>
    /// Degrees per second: converted to radians for RotateTowards, and used directly as the yaw
    /// clamp in Move.
    /// </summary>
    private float m_rotationSpeed = 180;
    /// <summary>
    /// Picks the starting heading when the BulletInfo has no explicit target.
    /// </summary>
    private EStartDirection mStartDirection;

    //自动追踪目标
    private GameUnit mTargetUnit;

    /// <summary>
    /// Forward vector after this frame's homing turn; Restart seeds it with the starting forward.
    /// </summary>
    private Vector3 mTargetRotation;

    //是否可自动追踪目标
    private bool mIsAutoTarget = true;

    //存活时间
    private float m_Life = 1;

    //出生时间
    private float mBirthTime;

    //状态机
    public EBulletState mBulletState;

    //子弹的碰撞器
    protected Collider myCollider;

    private float m_Critical = 1f;

    /// <summary>
    /// Chooses which list UpdateHitCheck scans: the owner's potential enemies or the world's player
    /// list.
    /// </summary>
    private EBulletCheckCollisionType mCheckCollisionType;

    private DamageProperty dp;

    private float m_Force;

    /// <summary>
    /// The shooter: supplies enemy lists and damage, and its IsLocal decides whether damage is
    /// applied here.
    /// </summary>
    private GameUnit mOwner;

    //单次发射击中目标的数量
    private int mHitNum;

    //命中每个单位的计时器
    private Dictionary<GameUnit, Timer> mHitTimer = new Dictionary<GameUnit, Timer>();

    /// <summary>
    /// When true, Update runs MoveToTargetPosition and skips hit checks; the shot ends by dropping
    /// below the target height.
    /// </summary>
    private bool mUseTargetPosition;
    /// <summary>
    /// Point the bullet flies toward; refreshed from a homing unit each Move, or set 10000 units
    /// ahead when there is no target.
    /// </summary>
    private Vector3 mTargetPosition;
    /// <summary>
    /// Supplies CollisionRadius, AttackNum and HitInterval; it is read without a null check.
    /// </summary>
    private ICharacterSkill mSkill;
    //用在子弹目标位置运行的方式
    //中点高度
    private Vector3 mTargetMiddlePosition;
    //终点位置
    private Vector3 mTargetFinalPosition;
    //子弹移动状态
    private EBulletMoveState mMoveState = EBulletMoveState.None;
    //子弹低于mTargetPosition值处挂接
    private static float UpDistance = 5;
    //抛物线运动
    private Vector3 mParabolaSpeed;
    //这个是真正的重力加速度，想让玩意下来快一些，这个加速度要加大
    private float mGravity;
    //这个加速度是用于竖直方向运动的，是mGravity的一半
    private float mHalfGravity;

    /// <summary>
    /// Bullet-to-target vector from the latest Move; Update compares it with forward to detect
    /// overshoot.
    /// </summary>
    private Vector3 mToTargetDirection;

    /// <summary>
    /// Optional wall-collision component whose IsCollideWithWall flag Update polls.
    /// </summary>
    private CollisionBehavior mCollideWithWall;

    /// <summary>
    /// Order matters here: position and heading are set first, the target point and mTargetRotation
    /// are derived from that heading, and the extra yaw is applied last.
    /// </summary>
    public void Restart(BulletInfo bulletInfo)//重定位子弹信息
    {
        // An object is allocated only when none is held, which is always the case after Destory.
        if (entityObject == null)
        {
            if (bulletInfo.gunElement.BulletPrefab != null)
            {
                GameObject pob = ObjectPool.sGetInstance().Allocate(bulletInfo.gunElement.BulletPrefab, false);
                SetObject(pob);
                Name = bulletInfo.gunElement.BulletPrefab;
            }
            myCollider = entityObject.collider;
        }
        mOwner = bulletInfo.owner;

        mBulletState = EBulletState.Active;
        // 子弹打击目标的类型，根绝bulletInfo类型而定
        if (bulletInfo.CheckCollisionType != EBulletCheckCollisionType.NONE)
        {
            mCheckCollisionType = bulletInfo.CheckCollisionType;
        }
        else
        {
            if (bulletInfo.owner.GameUnitType == EGameUnitType.PLAYER ||
                bulletInfo.owner.GameUnitType == EGameUnitType.ASSISTANT)
            {
                mCheckCollisionType = EBulletCheckCollisionType.ENEMY;
            }
            else if (bulletInfo.owner.GameUnitType == EGameUnitType.ENEMY)
            {
                mCheckCollisionType = EBulletCheckCollisionType.PLAYER;
            }
        }
        // Birth time; Update ends the bullet once Time.time minus this exceeds m_Life.
        mBirthTime = Time.time;


        //子弹的移动速度
        m_speed = bulletInfo.gunElement.BulletSpeed;
        //子弹的存活时间
        m_Life = bulletInfo.gunElement.BulletLife;
        //子弹是否自动追踪目标
        mIsAutoTarget = bulletInfo.gunElement.IsAutoTarget;

        //子弹的转向速度
        m_rotationSpeed = bulletInfo.gunElement.BulletRotationSpeed;

        //子弹击中目标后发生的动作
        mHitAction = bulletInfo.gunElement.BulletHitAction.HitAction;

        //爆炸半径
        mExplosionRadius = bulletInfo.gunElement.BulletHitAction.ExplosionRadius;

        //爆炸特效
        mExplosionPrefabName = bulletInfo.gunElement.BulletHitAction.ExplosionPrefab;

        //爆炸特效声音
        mExplosionSound = bulletInfo.gunElement.BulletHitAction.Sound;
        //是否允许作珊瑚线运动
        mIsParabola = bulletInfo.gunElement.IsParabola;
        //子弹珊瑚线运动时的旋转速度
        mParabolaRotationSpeed = bulletInfo.gunElement.ParabolaRotationSpeed;
        //子弹是否是永远追踪目标
        mIsFocusTarget = bulletInfo.gunElement.IsFocusTarget;
        //如果子弹的出生位置是按照当前位置按照Ammo的状态去运动
        mStartDirection = bulletInfo.gunElement.StartDirection;
        mUseTargetPosition = bulletInfo.useTargetPosition;

        entityObject.SetActive(true);

        // usePosition overrides the owner's muzzle position from GetBulletPosition.
        if (bulletInfo.usePosition)
        {
            entityObject.transform.position = bulletInfo.position;
        }
        else
        {
            entityObject.transform.position = bulletInfo.owner.GetBulletPosition();
        }

        //子弹的出生朝向，转向目标或者转向自己身体的朝向
        if (bulletInfo.target != null)
        {
            entityObject.transform.LookAt(bulletInfo.target.GetPosition());
            mTargetUnit = bulletInfo.target;
        }
        else if (mStartDirection == EStartDirection.LOOK_AT_TARGET)
        {
            mTargetUnit = bulletInfo.owner.Target;
            if (mTargetUnit != null)
            {
                entityObject.transform.LookAt(mTargetUnit.GetPosition());
            }
            else
            {
                entityObject.transform.rotation = bulletInfo.owner.GetTransform().rotation;
            }
        }
        else if (mStartDirection == EStartDirection.SAME_WITH_PARENT)
        {
            entityObject.transform.rotation = bulletInfo.owner.GetTransform().rotation;
            mTargetUnit = bulletInfo.owner.Target;
            // Lobbed shots tilt upward with distance beyond UpDistance: at 15 units the factor is
            // (15 - 5) / 20 = 0.5, a 22.5 degree pitch, capped at 45 degrees from 25 units on.
            if (mTargetUnit != null && mIsParabola)
            {
                float dis = Vector3.Distance(GetPosition(), mTargetUnit.GetPosition());
                if (dis > UpDistance)
                {
                    float zeroToOne = (dis - UpDistance) / 20;
                    if (zeroToOne > 1)
                    {
                        zeroToOne = 1;
                    }
                    entityTransform.Rotate(Vector3.right, -45 * zeroToOne);
                }
            }
        }

        // Gravity is replaced only by values above 1; otherwise the previous value stays.
        if (bulletInfo.ParabolaGravity > 1)
        {
            mGravity = bulletInfo.ParabolaGravity;
            mHalfGravity = mGravity / 2;
        }

        if (bulletInfo.useTargetPosition)
        {
            mTargetPosition = bulletInfo.targetPosition;
            if (mIsParabola)//如果是抛物线
            {
                // Solves the arc: horizontal time t = distance / speed, and vertical speed
                // (halfG·t² + dy) / t lands at the target height. For 20 units at speed 10, t = 2;
                // with gravity 10 and dy = 0 the vertical speed is (5·4 + 0) / 2 = 10.
                Vector3 dir = mTargetPosition - entityTransform.position;
                float y = dir.y;
                dir.y = 0;
                float time = dir.magnitude / m_speed;

                mParabolaSpeed = dir.normalized * m_speed;
                mParabolaSpeed.y = (mHalfGravity * time * time + y) / time;

                mMoveState = EBulletMoveState.Parabola;
            }
            else
            {
                // Midpoint raised 10 units; the bullet climbs to it, then aims through the target.
                mTargetMiddlePosition = (entityTransform.position + mTargetPosition) / 2 + new Vector3(0, 10, 0);
                mMoveState = EBulletMoveState.Up;
            }
            // In fixed-point mode the path follows only the point, never a unit.
            mTargetUnit = null;
        }
        else if (mTargetUnit != null)
        {
            mTargetPosition = mTargetUnit.GetBulletHitPosition();
        }
        else
        {
            // With no target, a far point straight ahead keeps Move flying straight and keeps the
            // overshoot test from tripping.
            mTargetPosition = entityObject.transform.position + entityObject.transform.forward * 10000;
        }
        // 子弹目标方向需要在界定自己初始转向后做
        mTargetRotation = entityObject.transform.forward;
        // Hit timers are per shot, so units hit during the previous use are not held back.
        mHitTimer.Clear();

        mSkill = bulletInfo.skill;
        // The skill's collision radius is applied only to sphere colliders.
        if (myCollider == null)
        {
            Debug.LogWarning(GetObject() + " has no collider.");
        }
        else if (myCollider is SphereCollider)
        {
            (myCollider as SphereCollider).radius = mSkill.CollisionRadius;
        }

        // Extra yaw about world up, applied after the target point and mTargetRotation were fixed.
        entityTransform.Rotate(Vector3.up, bulletInfo.rotation, Space.World);

        //墙体碰撞检测组件
        if (entityObject != null)
        {
            // The wall flag is cleared and the component re-enabled, since a previous wall hit
            // disabled it.
            mCollideWithWall = (CollisionBehavior)entityObject.GetComponent<CollisionBehavior>();
            if (null != mCollideWithWall)
            {
                mCollideWithWall.IsCollideWithWall = false;
                mCollideWithWall.enabled = true;
            }
        }
        else
        {
            mCollideWithWall = null;
        }

        // Resets the focus-mode hit count used against AttackNum.
        mHitNum = 0;
    }

    //销毁子弹，会放入对象池等待下次调用
    public override void Destory()
    {
        // Returns the object to the pool and drops the references, so a later Restart allocates
        // anew.
        if (entityObject != null)
        {
            ObjectPool.sGetInstance().Deallocate(entityObject);

            // 防止武器调整后，再次有发射子弹时出现意想不到的问题。
            entityObject = null;
            animationObject = null;
        }

        mBulletState = EBulletState.Dead;
        if (null != mCollideWithWall)
        {
            // Re-enabled before release, because Update disables it after a wall hit.
            mCollideWithWall.enabled = true;
            mCollideWithWall = null;
        }
    }

    /// <summary>
    /// Each frame: move and hit-check by state, then life expiry, then the wall check. A
    /// deactivated object returns at once, so once hidden it never reaches Dead through this
    /// method.
    /// </summary>
    public virtual void Update()//子弹的帧计算
    {
        if (!entityObject.activeSelf)
        {
            return;
        }

        if (mBulletState == EBulletState.Active)
        {
            if (mUseTargetPosition)
            {
                MoveToTargetPosition();
            }
            else
            {
                Move(false);
                // A negative dot means the target point is now behind; that frame switches state
                // and skips the hit check.
                float dot = Vector3.Dot(entityTransform.forward, mToTargetDirection.normalized);
                if (dot < 0)
                {
                    mBulletState = EBulletState.Active_Pass_target;
                }
                else
                {
                    UpdateHitCheck();
                }
            }
        }
        else if (mBulletState == EBulletState.Active_Pass_target)
        {
            // Move(true) stops all steering, so the bullet flies straight on while still checking
            // hits.
            Move(true);
            UpdateHitCheck();
        }

        if (mBulletState != EBulletState.Dead)
        {
            if (Time.time - mBirthTime > m_Life)
            {
                entityObject.SetActive(false);
                mBulletState = EBulletState.Dead;
            }
        }

        // A wall hit explodes the bullet once, then disables and releases the component so it is
        // not handled again.
        if (null != mCollideWithWall)
        {
            if (mBulletState == EBulletState.Active || mBulletState == EBulletState.Active_Pass_target)
            {
                if (mCollideWithWall.IsCollideWithWall)
                {
                    mBulletState = EBulletState.Inactive;
                    DoExplosion();

                    mCollideWithWall.enabled = false;
                    mCollideWithWall = null;
                }
            }
        }
    }

    //子弹击中的检测
    private void UpdateHitCheck()
    {
        // Focus mode tests only the tracked unit and counts every hit in mHitNum, repeats
        // included; the other modes scan a list and count distinct units through mHitTimer.Count.
        // With AttackNum 3, three hits on one focused unit end the flight, while a scan needs
        // three different units.
        if (mOwner == null)
        {
            return;
        }

        // Ends up holding the last hittable unit examined, which the Remain action parents the
        // bullet to.
        GameUnit targetUnit = null;
        //如果能自动追踪，检测自己要检测的目标是否被击中
        if (mIsFocusTarget)
        {
            if (mTargetUnit != null && mTargetUnit.InPlayingState() && mTargetUnit.isCanBeHit)
            {
                targetUnit = mTargetUnit;
                if (IsHitTimerReady(mTargetUnit) && DoBulletCheck(mTargetUnit))
                {
                    AddHitTimer(mTargetUnit);
                    mHitNum++;
                }
            }
        }
        else if (mCheckCollisionType == EBulletCheckCollisionType.ENEMY)
        {
            List<GameUnit> potentialEnemies = mOwner.GetAllPotentialEnemies();
            for (int i = 0; i < potentialEnemies.Count; i++)
            {
                if (potentialEnemies[i].isCanBeHit == false)
                {
                    continue;
                }

                targetUnit = potentialEnemies[i];
                if (IsHitTimerReady(potentialEnemies[i]) && DoBulletCheck(potentialEnemies[i]))
                {
                    AddHitTimer(potentialEnemies[i]);

                    // Stops scanning once enough distinct units have been hit.
                    if (mHitTimer.Count >= mSkill.AttackNum)
                    {
                        break;
                    }
                }
            }
        }
        else if (mCheckCollisionType == EBulletCheckCollisionType.PLAYER)
        {
            List<GameUnit> units = GameWorld.GetInstance().GetPlayerList();
            for (int i = 0; i < units.Count; ++i)
            {
                if (units[i].isCanBeHit == false)
                {
                    continue;
                }

                targetUnit = units[i];
                if (IsHitTimerReady(units[i]) && DoBulletCheck(units[i]))
                {
                    AddHitTimer(units[i]);

                    if (mHitTimer.Count >= mSkill.AttackNum)
                    {
                        break;
                    }
                }
            }
        }

        //检测子弹是不是已经射满了能够打的数量
        if (mHitTimer.Count >= mSkill.AttackNum || mHitNum >= mSkill.AttackNum)
        {
            //子弹区域状态为无效己经被销毁
            mBulletState = EBulletState.Inactive;
            //子弹击中后发生的行为
            if (mHitAction == EHitAction.Disappear)
            {
                // Disappear only hides the object.
                entityObject.SetActive(false);
            }
            else if (mHitAction == EHitAction.Remain)
            {
                // Remain keeps the object active and parents it to the unit.
                entityObject.transform.parent = targetUnit.GetTransform();
            }
            else if (mHitAction == EHitAction.Explosion || mHitAction == EHitAction.ExplosionAndStay)
            {
                DoExplosion();
            }
        }
    }

    //子弹碰撞检测
    private bool DoBulletCheck(GameUnit targetUnit)
    {
        // Uses an axis-aligned bounds overlap, not an exact collider test. Returns true on overlap
        // even on non-local owners, so hit counting matches everywhere while damage is applied
        // only by the local owner.
        if (targetUnit.InPlayingState())
        {
            if (targetUnit.GetBodyCollider().bounds.Intersects(myCollider.bounds) && targetUnit.isCanBeHit == true)
            {
                //保存上一次击中的敌人
                if (!mOwner.mLastHitEnemyList.Contains(targetUnit))
                {
                    mOwner.mLastHitEnemyList.Add(targetUnit);
                }
                if (mOwner.IsLocal())
                {
                    MakeDamage(targetUnit);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Three steering modes: a plain homing bullet turns with RotateTowards by m_rotationSpeed per
    /// second (180 at a 0.02 s frame is 3.6 degrees); an arcing bullet yaws within the same limit
    /// and pitches or rolls by mParabolaRotationSpeed; a bullet past its target or without homing
    /// does not turn at all.
    /// </summary>
    protected virtual void Move(bool hasPassTarget)//子弹的移动方式
    {

        // A homing bullet re-reads its unit's hit point each frame, so it follows a moving target.
        if (mIsAutoTarget && mTargetUnit != null && mTargetUnit.GetTransform() != null)
        {
            mTargetPosition = mTargetUnit.GetBulletHitPosition();
        }

        mToTargetDirection = mTargetPosition - GetPosition();

        if (mIsAutoTarget && !hasPassTarget && !mIsParabola)//自动追踪目标
        {
            mTargetRotation = Vector3.RotateTowards(entityTransform.forward, mToTargetDirection.normalized,
                            Mathf.Deg2Rad * m_rotationSpeed * Time.deltaTime, 100.0f);
            entityObject.transform.LookAt(entityObject.transform.position + mTargetRotation);
        }
        else
        {
            Quaternion deltaRot = Quaternion.FromToRotation(entityTransform.forward, mToTargetDirection);
            if (mIsAutoTarget && !hasPassTarget)
            {
                // Keeps only the yaw of the needed turn, wraps it to -180..180 (350 becomes -10)
                // and clamps it to this frame's limit.
                Vector3 eulerAngle = deltaRot.eulerAngles;
                eulerAngle.x = 0;
                eulerAngle.z = 0;
                if (eulerAngle.y > 180)
                {
                    eulerAngle.y -= 360;
                }
                eulerAngle.y = Mathf.Clamp(eulerAngle.y, -m_rotationSpeed * Time.deltaTime, m_rotationSpeed * Time.deltaTime);
                entityTransform.Rotate(eulerAngle, Space.World);
            }

            if (mIsParabola && !hasPassTarget)
            {
                // Keeps pitch and roll, wrapped the same way and clamped by the arc's turn rate.
                Vector3 eulerAngle = deltaRot.eulerAngles;
                eulerAngle.y = 0;
                if (eulerAngle.x > 180)
                {
                    eulerAngle.x -= 360;
                }
                if (eulerAngle.z > 180)
                {
                    eulerAngle.z -= 360;
                }
                float speed = mParabolaRotationSpeed * Time.deltaTime;
                eulerAngle.x = Mathf.Clamp(eulerAngle.x, -speed, speed);
                eulerAngle.z = Mathf.Clamp(eulerAngle.z, -speed, speed);
                entityTransform.Rotate(eulerAngle, Space.World);
            }
        }
        // Moves along the current forward by speed × deltaTime in world space, after any turn.
        entityTransform.Translate(entityTransform.forward * m_speed * Time.deltaTime, Space.World);
    }
    //移动到目标点
    protected void MoveToTargetPosition()
    {
        // The climb ends within 1 unit of the midpoint. The final point mirrors the bullet's
        // position through the target: starting at (0,0,0) toward (20,0,0), the peak near
        // (10,10,0) gives (30,-10,0), a straight line that passes the target.
        if (mMoveState == EBulletMoveState.Up)//子弹接近目标点
        {
            Vector3 distance = mTargetMiddlePosition - GetPosition();
            if (distance.sqrMagnitude < 1.0f)
            {
                mMoveState = EBulletMoveState.Aim;
                mTargetFinalPosition = mTargetPosition + mTargetPosition - GetPosition();
            }
            else
            {
                entityTransform.position = Vector3.MoveTowards(entityTransform.position, mTargetMiddlePosition, m_speed * Time.deltaTime);
            }
        }
        else if (mMoveState == EBulletMoveState.Aim)
        {
            entityTransform.position = Vector3.MoveTowards(entityTransform.position, mTargetFinalPosition, m_speed * Time.deltaTime);
        }
        else if (mMoveState == EBulletMoveState.Parabola)//以抛物线的方式运动
        {
            // The displacement uses the mean speed over the frame, and the stored speed then loses
            // the full gravity step; this matches the arc Restart solved for.
            Vector3 speed = mParabolaSpeed;

            speed.y = mParabolaSpeed.y - mHalfGravity * Time.deltaTime;//计算出瞬时下落速度 ， 然后+ 速度 = 瞬时速度
            entityTransform.Translate(speed * Time.deltaTime, Space.World);

            mParabolaSpeed.y -= mGravity * Time.deltaTime;//本身运动的速度是重力加速度的作用下，得到的速度
        }


        // Impact is dropping below the target height, but only on the Aim leg or a falling arc, so
        // a start from lower ground does not end the climb.
        if (GetPosition().y < mTargetPosition.y)
        {
            if (mMoveState == EBulletMoveState.Aim || (mMoveState == EBulletMoveState.Parabola && mParabolaSpeed.y < 0))
            {
                entityObject.SetActive(false);

                if (mHitAction == EHitAction.Explosion || mHitAction == EHitAction.ExplosionAndStay)
                {
                    DoExplosion();
                }
            }
        }
    }

    //自动追踪目标
    protected virtual void AutoTarget()
    {
    }

    /// <summary>
    /// Damage comes from the owner for this skill and is stamped with the bullet's position. Both
    /// callers invoke it only for a local owner.
    /// </summary>
    protected virtual void MakeDamage(GameUnit target)//造成伤害，调用敌人的伤害方法
    {
        DamageProperty dp = mOwner.MakeDamageToEnemy(target, mSkill);
        dp.hitpoint = GetPosition();

        target.OnGeneralHit(mOwner, dp);
    }

    public void ChangeBulletForce(float force)
    {
        m_Force = force;
    }

    public void ChangeBulletCritical(float critical)
    {
        m_Critical = critical;
    }

    //是否能追踪
    public void ChangeAutoTarget()
    {
        // Toggles on every call, so two calls restore the setting.
        mIsAutoTarget = !mIsAutoTarget;
    }

    public void DisableAutoTarget()
    {
        mIsAutoTarget = false;
    }

    //判断是否计时器是否结束
    public bool IsHitTimerReady(GameUnit unit)
    {
        // A unit never hit is ready; otherwise its timer decides.
        if (mHitTimer.ContainsKey(unit))
        {
            return mHitTimer[unit].Ready();
        }
        return true;
    }

    //添加当前的命中计时器
    public void AddHitTimer(GameUnit unit)
    {
        //检测计时器中是否包含了这个敌人
        if (!mHitTimer.ContainsKey(unit))
        {
            // The first hit on a unit starts a timer of HitInterval; later hits call Do on the
            // existing timer.
            Timer t = new Timer();
            t.SetTimer(mSkill.HitInterval, false);
            mHitTimer.Add(unit, t);
        }
        else
        {
            mHitTimer[unit].Do();
        }
    }

    //执行子弹的爆炸和发生完动作后的善后工作
    public void DoExplosion()
    {
        // The effect is placed at target height in fixed-point mode, otherwise attached to the
        // bullet. The object is then hidden and nearby enemies are damaged.
        if (mExplosionPrefabName != string.Empty)
        {
            if (mUseTargetPosition)
            {
                Vector3 pos = GetPosition();
                pos.y = mTargetPosition.y;
                VFXManager.GetInstance().CreateObject(mExplosionPrefabName, pos, 10, false, false, 1f);
            }
            else
            {
                VFXManager.GetInstance().CreateObject(mExplosionPrefabName, entityObject.transform, Vector3.zero, entityObject.transform.forward, 10, false, false, 1f, 1f);
            }
        }

        //爆炸声音
        if (mExplosionSound != ESoundName.sound_none)
        {
            PlaySound(mExplosionSound);
        }

        //停止子弹的发射
        ParticleSystem[] paticleSystems = entityObject.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem system in paticleSystems)
        {
            system.Clear();
            system.Stop();
        }

        entityObject.SetActive(false);

        //给自己附近的敌人添加伤害
        if (mOwner != null && mOwner.IsLocal())
        {
            // Blast damage is separate from any direct hit, so a unit hit directly and inside the
            // radius takes MakeDamage twice.
            List<GameUnit> enemies = mOwner.GetPotentialEnemiesByDistance(GetPosition(), mExplosionRadius);

            foreach (GameUnit unit in enemies)
            {
                if (unit.isCanBeHit)
                {
                    MakeDamage(unit);
                }
            }
        }

        //如果是爆炸后能够留下燃烧技能的话
        if (mHitAction == EHitAction.ExplosionAndStay && mOwner != null)
        {
            // The burning patch is spawned only if the owner has a FireBurn skill.
            FireBurnAttackSkill attackSkill = mOwner.GetSkill(ESkillType.FireBurn) as FireBurnAttackSkill;
            if (attackSkill != null)
            {
                Vector3 insPosition = Vector3.zero;

                if (mUseTargetPosition)
                {
                    insPosition = GetPosition();
                    insPosition.y = mTargetPosition.y;
                }
                else
                {
                    RaycastHit hit;
                    // Finds the ground with a 20-unit downward ray from 1 unit above the bullet,
                    // on the default layer only; if the ray misses, an error is logged and
                    // insPosition keeps its zero value.
                    if (Physics.Raycast(GetPosition() + Vector3.up, new Vector3(0, -1, 0), out hit, 20, 1 << PhysicsLayer.DEFAULT))
                    {
                        insPosition = hit.point;
                    }
                    else
                    {
                        Debug.LogError("No collision for ground");
                    }
                }
                attackSkill.CreateFireBurnSmall(mOwner, insPosition);
            }
        }
    }
}
