/*
 * An arrow rain skill whose damage and visuals run separately. On the local unit, Do resumes a
 * paused timer once the creature reports the skill triggered. After that, each time the timer is
 * ready, it hits enemies around the target position, each one at most once per cast. PlayVFX
 * spawns arrow effects on enemies at the configured animation times, queues mVFXCount extra random
 * drops per trigger and releases one per call. Start resets the counters and fixes the target;
 * Init supplies the trigger times and the hit interval.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CurvedArrowSkill : ICharacterSkill {
    private List<Vector3> mVfxPositions;
    private int mVFXCount;
    private float[] mPlayVFXTime;
    private Vector3 mTargetPos;
    private float mMaxPlayVFXTime = 0.4f;
    private Timer mTimer;
    /// <summary>
    /// Units already damaged this cast.
    /// </summary>
    private List<GameUnit> mHitUnits;
    /// <summary>
    /// Queued random drops in total, against mCurrentVFXNum already spawned.
    /// </summary>
    private int mTotalVFXNum;

    // 剩下多少落石没落下来
    private int mCurrentVFXNum;
	public GameObject mHaloGo;
	
    public CurvedArrowSkill()
    {
        SkillType = ESkillType.CurvedArrow;

        mVfxPositions = new List<Vector3>();
        mVFXCount = 4;        // 默认每次出现四根箭矢落石
        mPlayVFXTime = null;  // 播放特效的时间，不同角色不一样
        mMaxPlayVFXTime = 0.4f;
        mTimer = new Timer(1);
        mHitUnits = new List<GameUnit>();
    }

    public override void Start(GameUnit unit)
    {
        // Paused until the skill trigger arrives, so no damage lands earlier.
        mTimer.Pause();
        mHitUnits.Clear();

        mTotalVFXNum = 0;
        mCurrentVFXNum = 0;
        // The target unit's position if there is one, else the stored target point, fixed for the
        // cast.
        mTargetPos = (unit.Target != null) ? unit.Target.GetPosition() : unit.TargetPosition;
    }

    public override void Do(GameUnit unit)
    {
        if (unit.IsLocal())
        {
            // Assumes the unit is a Creature; any other local GameUnit gives null here.
            Creature mCreature = unit as Creature;
            if (mCreature.IsSkillTriggered(ESkillType.CurvedArrow))
            {
                mTimer.Resume();
            }

            if (mTimer.Ready())
            {
                mTimer.Do();

                List<GameUnit> list = unit.GetPotentialEnemiesByDistance(mTargetPos, CollisionRadius);

                foreach (GameUnit gameUnit in list)
                {
                    // Keeps each enemy to one hit per cast even when the timer fires again.
                    if (!mHitUnits.Contains(gameUnit))
                    {
                        mHitUnits.Add(gameUnit);

                        DamageProperty damageProperty = unit.MakeDamageToEnemy(gameUnit, this);

                        gameUnit.OnGeneralHit(unit, damageProperty);
                    }
                }

            }
        }
    }

    /// <summary>
    /// 只播放特效，造成伤害的时机通经过计时器时间来确定 
    /// </summary>
    /// <param name="creature"></param>
    public void PlayVFX(Creature creature)
    {
        // 每次出现四根箭矢落石
        if (mPlayVFXTime != null && mPlayVFXTime.Length > 0)
        {
            foreach (float t in mPlayVFXTime)
            {
                if (creature.IsAnimTriggered(t))
                {
                    // Assistants re-aim at every trigger time; other creatures keep the point set
                    // at Start.
                    if (creature.GameUnitType == EGameUnitType.ASSISTANT)
                    {
                        mTargetPos = (creature.Target != null) ? creature.Target.GetPosition() : creature.TargetPosition;
                    }

                    List<GameUnit> list = creature.GetPotentialEnemiesByDistance(this.mTargetPos, CollisionRadius);

                    mVfxPositions.Clear();

                    //对每一个在技能范围的怪物创建特效
                    foreach (GameUnit gameUnit in list)
                    {
                        mVfxPositions.Add(gameUnit.GetPosition());
                    }

                    foreach (Vector3 pos in mVfxPositions)
                    {
                        VFXManager.GetInstance().CreateObject(VFXName, pos, creature.GetTransform().forward, 3f, true, false);
                    }

                    // Each trigger queues mVFXCount more scattered arrows, which the block below
                    // releases one per call.
                    mTotalVFXNum += mVFXCount;
                }
            }
        }

        // One random arrow per call while drops remain queued. For example, two triggers with a
        // count of 4 give eight calls that each spawn one.
        if (mCurrentVFXNum < mTotalVFXNum)
        {
            float x = UnityEngine.Random.Range(0, (float)CollisionRadius);
            float z = UnityEngine.Random.Range(0, (float)CollisionRadius);

            // x and z each get a random sign, so the offset falls in a square of side 2 ×
            // CollisionRadius around the target.
            x *= UnityEngine.Random.value < 0.51 ? 1 : -1;
            z *= UnityEngine.Random.value > 0.51 ? 1 : -1;

            Vector3 offsetVec = new Vector3(x, 0, z);

            VFXManager.GetInstance().CreateObject(VFXName, mTargetPos + offsetVec, creature.GetTransform().forward, 3f, true, false);

            mCurrentVFXNum++;
        }
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);

        CurvedArrowSkillInfo curvedInfo = info as CurvedArrowSkillInfo;

        // 不同角色落石的时机不一样
        mPlayVFXTime = curvedInfo.m_ArrowVFXTime;

        // Takes the latest trigger time: 0.2, 0.5 and 0.35 give 0.5. With no times it stays 0.4.
        if (mPlayVFXTime != null && mPlayVFXTime.Length > 0)
        {
            mMaxPlayVFXTime = mPlayVFXTime[0];
            foreach (float f in mPlayVFXTime)
            {
                if (f > mMaxPlayVFXTime)
                    mMaxPlayVFXTime = f;
            }
        }

        // The damage timer repeats at the skill's HitInterval.
        mTimer.SetInterval(HitInterval, true);
    }

    public bool ShouldPlayVFXHit(Creature creature)
    {
        // True until the animation passes the last trigger time.
        return creature.CurrentAnimTime <= mMaxPlayVFXTime;
    }

    public Vector3 GetTargetPos()
    {
        return mTargetPos;
    }
}
