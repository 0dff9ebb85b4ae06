/*
 * Implements a cone attack. After the unit reports the skill as triggered, the check runs on a
 * 0.1-second timer. On each tick, enemies within CollisionRadius whose direction lies within the
 * configured half angle of the unit's forward vector take damage. A per-enemy hit timer on the
 * unit prevents the same enemy from being hit again before it resets.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineCurvedShotSkill : ICharacterSkill
{
    // Cosine of the angle calcualted by HalfAngleInDegrees.
    protected float mCosAngle;
    protected Timer mTimer = new Timer();
    bool mStartCheck = false;
    float mStartTime = 0.0f;
    public OnlineCurvedShotSkill()
        : base()
    {
        AttackReinforce = 1.0f;

        CoolDown = 1.0f;
        LastUsedTime = -9999.0f;

        CollisionRadius = 7.0f;

        VFXName = null;

        SkillType = ESkillType.Online_CurvedShot;
    }
	
	public override void Init(SkillSetting setting)
	{
		base.Init(setting);
		
		CurvedShotSkillSetting curvedShotSkillSetting = setting as CurvedShotSkillSetting;
		// Stores the cosine so the cone test below is a single dot product. For example, 30
		// degrees gives about 0.866.
		mCosAngle = Mathf.Cos(Mathf.Deg2Rad * curvedShotSkillSetting.HalfAngleInDegrees);
	}

    public override void Start(GameUnit unit)
    {
        // Nothing is hit until the trigger is seen in Do.
        mStartCheck = false;
    }

    public override void Do(GameUnit unit)
    {
        if (unit.IsSkillTriggered(ESkillType.Online_CurvedShot))
        {
            mStartCheck = true;
            // Each new trigger re-arms the timer and restarts checking.
            mTimer.SetTimer(0.1f, true);
            mStartTime = Time.time;
        }

        if(mStartCheck && mTimer.Ready())
        {
            mTimer.Do();

            List<GameUnit> enemies = unit.GetPotentialEnemiesByDistance(CollisionRadius);
            foreach (GameUnit enemy in enemies)
            {
                if (unit.CheckHitTimerReady(enemy))
                {
                    Vector3 directionToEnemy = enemy.GetPosition() - unit.GetPosition();
                    // Normalizing makes the dot product below equal the cosine of the angle
                    // between the two directions.
                    directionToEnemy.Normalize();

                    // Decide whether the unit is inside the triangle.
                    if (Vector3.Dot(unit.GetTransform().forward, directionToEnemy) > mCosAngle)
                    {
                        DamageProperty damage = unit.MakeDamageToEnemy(enemy, this);
                        enemy.OnGeneralHit(unit, damage);
                        // Restarts this enemy's hit timer so later ticks skip it until the timer
                        // is ready again.
                        unit.ResetCheckHitTimer(enemy);
                    }
                }
            }
        }

    }
}
