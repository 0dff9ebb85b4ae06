/*
 * Base class for skills that stay active for a while and deal damage through trigger colliders.
 * Start arms the duration timer, records the caster's target and gives a fresh hit-interval timer
 * to each unit the caster was tracking. AddHitDetection turns a GameObject into a kinematic
 * trigger that calls back into this skill, and each trigger callback runs DoAttack. DoAttack finds
 * the touched unit and damages it when that unit's timer is ready. Update ends the skill when the
 * timer runs out unless mIgnoreDuration is set.
 */
using UnityEngine;
using System.Collections.Generic;

// 持续型技能
public class StaySkill : ICharacterSkill, InternalTriggerInterface
{
	/// <summary>
	/// Start sets this to true. SetOwner and the end of the duration set it to false, and
	/// subclasses gate their own Update work on it.
	/// </summary>
	public bool Enable;
	protected GameUnit mTarget;
	/// <summary>
	/// When true, Update never ends the skill on the timer, so End has to come from elsewhere.
	/// </summary>
	protected bool mIgnoreDuration;
	/// <summary>
	/// This value, 0.01, is handed to every hit detector as its check start time.
	/// </summary>
	protected float mCheckStartTime;

	protected Timer mTimer = new Timer();
	/// <summary>
	/// Per-target hit cooldowns. Under the base CheckHitTimerReady, a unit missing from this map
	/// cannot be hit.
	/// </summary>
	protected Dictionary<GameUnit, Timer> mCheckHitTimers = new Dictionary<GameUnit, Timer>();

	public StaySkill()
	{
	}

	public override void SetOwner(GameUnit unit)
	{
		base.SetOwner(unit);
		Enable = false;
	}

	public override void Start(GameUnit gameunit)
	{
		// The duration timer is armed as a one-shot for Duration.
		mTimer.SetTimer(Duration, false);
		mCheckStartTime = 0.01f;
		Enable = true;

		mTarget = gameunit.Target;

		mCheckHitTimers.Clear ();
		// Only units in the caster's own timer map become hittable by this cast, each with a new
		// HitInterval timer.
		foreach (var element in gameunit.mCheckHitTimers)
		{
			mCheckHitTimers.Add (element.Key, new Timer(HitInterval));
		}
	}

	// 取得目标位置.
	public Vector3 GetTargetPosition(GameUnit caster)
	{
		// With a live target, this returns the target's position at the caster's height. Otherwise
		// it falls back to the caster's TargetPosition.
		Vector3 disPosition = Vector3.zero;
		if (mTarget != null && mTarget.InPlayingState ())
		{
			disPosition = mTarget.GetPosition ();
			disPosition.y = caster.GetPosition ().y;
		}
		else
		{
			disPosition = caster.TargetPosition;
		}

		return disPosition;
	}

	public void OnTriggerEnter(Collider other)
	{
		// Enter and Stay both attack. The per-unit timer is what limits repeat hits while a unit
		// keeps overlapping.
		DoAttack(other);
	}

	public void OnTriggerStay(Collider other)
	{
		DoAttack(other);
	}

	public void DoAttack(Collider other)
	{
        // Runs only on the owning client and stops once the owner's HitNum reaches AttackNum. For
        // example, with an AttackNum of 3 there is no damage after the third hit. HitNum is not
        // reset here.
        if (mOwner.IsLocal() && mOwner.HitNum < AttackNum)
        {
            // gameUnit only support Enemy and Player in local mode,
            //							only support Enemy and Assistant in multiPlayer mode
            GameUnit enemyGameUnit = null;
            // In multiplayer the enemy is found by object name through the owner. In single player
            // the lookup depends on the owner type and the collider's layer.
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                enemyGameUnit = mOwner.FindEnemyByName(other.gameObject.name);
            }
            else
            {
                if (mOwner.GameUnitType == EGameUnitType.ENEMY && (other.gameObject.layer == PhysicsLayer.PLAYER || other.gameObject.layer == PhysicsLayer.ASSISTANT))
                {
                    enemyGameUnit = GameWorld.GetInstance().FindPlayer(other.gameObject.name);
                }
                else if (mOwner.GameUnitType == EGameUnitType.ASSISTANT || mOwner.GameUnitType == EGameUnitType.PLAYER)
                {
                    if (other.gameObject.layer == PhysicsLayer.ENEMY)
                        enemyGameUnit = GameScene.GetInstance().FindEnemy(other.gameObject.name);
                }
            }

            // The timer is reset before damage is applied, so the same unit waits HitInterval
            // before it can be hit again.
            if (enemyGameUnit != null && enemyGameUnit.InPlayingState() && enemyGameUnit.isCanBeHit && CheckHitTimerReady(enemyGameUnit))
            {
                ResetCheckHitTimer(enemyGameUnit);

                var damage = mOwner.MakeDamageToEnemy(enemyGameUnit, this);
                enemyGameUnit.OnGeneralHit(mOwner, damage);

                mOwner.HitNum++;
            }
        }
	}

	public override void Update()
	{
		base.Update();
		// Setting Enable to false first means End runs only once per cast.
		if (Enable && !mIgnoreDuration && mTimer.Ready())
		{
			Enable = false;
			End();
		}
	}

	public virtual bool CheckHitTimerReady(GameUnit unit)
	{
		if (mCheckHitTimers.ContainsKey(unit))
		{
			return mCheckHitTimers[unit].Ready();
		}

		// Unknown units are not hittable by default. FireShieldSkill overrides this and treats
		// them as ready.
		return false;
	}

	public void ResetCheckHitTimer(GameUnit enemy)
	{
		if (mCheckHitTimers.ContainsKey(enemy))
		{
			mCheckHitTimers[enemy].Do();
		}
	}

	protected void AddHitDetection(GameObject gameObject, float checkDuration = 99f)
	{
		// Non-owning clients get no trigger setup, so damage is worked out only on the owner.
		if (!mOwner.IsLocal())
		{
			return;
		}

		gameObject.layer = PhysicsLayer.SkillHitDetection;
		var internleTrigger = gameObject.GetComponent<HitDetectionBehaviour>();
		if (internleTrigger == null)
		{
			internleTrigger = gameObject.AddComponent<HitDetectionBehaviour>();
		}
		internleTrigger.InternalTrigger = this;
		internleTrigger.StartTime = Time.time;
		internleTrigger.CheckStartTime = mCheckStartTime;
		internleTrigger.enabled = true;
		internleTrigger.CheckDuration = checkDuration;

		Collider collider = gameObject.GetComponent<Collider>();
		if (collider == null)
		{
			// An object with no collider gets a trigger sphere of CollisionRadius, and an existing
			// sphere is resized to match. Any other collider shape keeps its size and is only made
			// a trigger.
			SphereCollider sphereCollider = gameObject.AddComponent<SphereCollider>();
			sphereCollider.isTrigger = true;
			sphereCollider.radius = CollisionRadius;
			sphereCollider.enabled = true;
		}
		else if (collider is SphereCollider)
		{
			collider.isTrigger = true;
			collider.enabled = true;
			(collider as SphereCollider).radius = CollisionRadius;
		}
		else
		{
			collider.isTrigger = true;
			collider.enabled = true;
		}

		var rigidBody = gameObject.GetComponent<Rigidbody>();
		if (rigidBody == null)
		{
			// Unity raises trigger events only when a Rigidbody is involved. Making it kinematic
			// with gravity off and all movement frozen keeps physics from moving the object.
			rigidBody = gameObject.AddComponent<Rigidbody>();
		}
		rigidBody.useGravity = false;
		rigidBody.isKinematic = true;
		rigidBody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		gameObject.transform.Translate (0, 0.01f, 0);
	}
}
