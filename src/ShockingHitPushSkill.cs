/*
 * Spins each unit it is applied to and attaches a hit sphere to it, so a spinning unit strikes
 * units near it until it comes to rest. Apply starts a per-target record or reuses a finished one.
 * Update moves each record through MOVE, HIT_DETECTION_ACTIVE, HIT_DETECTION_INACTIVE and OVER as
 * the unit stops and its spin slows down. GetHitDirection pushes hit units away from the nearest
 * spinner that is still active. End and Clear deactivate and detach every sphere and drop all
 * records.
 */
using UnityEngine;
using System.Collections.Generic;

// BO_MMORPG_BoShockingHitPush
// 震荡冲击
public class ShockingHitPushSkill : StaySkill
{
	/// <summary>
	/// One record is kept per spun target. Apply reuses records in OVER instead of allocating new
	/// ones.
	/// </summary>
	public class Data
	{
		public GameUnit Target;
		public GameObject HitDetection;
		public float mStillStartTime;
		public EStatus mStatus;
		public float mCurrentSpeed;
	};

	/// <summary>
	/// The spin starts at 1500 degrees per second. It loses 750 per second once the unit has
	/// stopped, so it reaches zero about 2 seconds after stopping.
	/// </summary>
	private const float MaxSpeed = 1500;
	private const float Decelerate = 750;

	public enum EStatus
	{
		MOVE,
		HIT_DETECTION_ACTIVE,
		HIT_DETECTION_INACTIVE,
		OVER,
	};

	List<Data> mDataList = new List<Data>();

	public ShockingHitPushSkill()
	{
	}

	public override void Init (CreatureSkillInfo info)
	{
		base.Init (info);
		PushDirection = EPushDirection.Dispersion;
		mIgnoreDuration = true;
	}

	public override void Apply(GameUnit target)
	{
		base.Apply(target);

		Data data = null;
		foreach (var element in mDataList)
		{
			// A target that is already spinning is ignored, so a repeated hit does not restart its
			// spin.
			if (element.Target == target && element.mStatus != EStatus.OVER)
			{
				return;
			}
			else if (data == null && element.mStatus == EStatus.OVER)
			{
				data = element;
			}
		}

		if (data == null)
		{
			data = new Data ();
			// A new empty object gets its trigger sphere from AddHitDetection, but only on the
			// owning client.
			data.HitDetection = new GameObject ("HitDetection");
			AddHitDetection (data.HitDetection);
			mDataList.Add (data);
		}
			
		data.Target = target;
		// Attaching the sphere to the target makes the detector follow the spinning unit.
		target.Attach (data.HitDetection);
		if (mOwner.IsLocal())
		{
			// This runs only on the owner. On other clients AddHitDetection returned before adding
			// a SphereCollider, so there is nothing to resize.
			data.HitDetection.GetComponent<SphereCollider> ().radius = CollisionRadius;
			data.HitDetection.transform.localPosition = Vector3.zero;
		}
		data.HitDetection.SetActive (true);
		data.mStatus = EStatus.MOVE;
		data.mCurrentSpeed = MaxSpeed;
		// Without a timer entry, the base CheckHitTimerReady returns false for this target, so the
		// skill's spheres do not damage the unit they are spinning.
		mCheckHitTimers.Remove (target);
	}

	public override void Update()
	{
		base.Update();

		if (Enable)
		{
			foreach (var element in mDataList)
			{
				if (element.mStatus != EStatus.OVER)
				{
					if (element.Target != null && element.Target.InPlayingState())
					{
						// Rotation runs in every live state, so the spin still shows after the
						// sphere is detached.
						element.Target.GetTransform().Rotate(0, element.mCurrentSpeed * Time.deltaTime, 0);

						if (element.mStatus == EStatus.MOVE)
						{
							// The 0.5-second hit window only starts once the pushed unit has
							// stopped moving.
							if (element.Target.IsStill ())
							{
								element.mStillStartTime = Time.time;
								element.mStatus = EStatus.HIT_DETECTION_ACTIVE;
							}
						}
						else if (element.mStatus == EStatus.HIT_DETECTION_ACTIVE)
						{
							// The sphere stays active for 0.5 seconds after the stop and is then
							// detached. The spin slows down from the moment of the stop.
							if (Time.time - element.mStillStartTime > 0.5f)
							{
								element.Target.Dettach (element.HitDetection);

								if (element.HitDetection)
								{
									element.HitDetection.SetActive (false);
								}

								element.mStatus = EStatus.HIT_DETECTION_INACTIVE;
							}
							element.mCurrentSpeed -= Decelerate * Time.deltaTime;
						}
						else if (element.mStatus == EStatus.HIT_DETECTION_INACTIVE)
						{
							element.mCurrentSpeed -= Decelerate * Time.deltaTime;
							// For example, starting from 1500 with no deceleration during MOVE,
							// the record turns OVER about 2 seconds after the unit stopped.
							if (element.mCurrentSpeed < 0)
							{
								element.mStatus = EStatus.OVER;
							}
						}
					}
					else
					{
						// If the target is gone or out of play, the record ends and the sphere is
						// unparented so it does not stay tied to the target.
						element.mStatus = EStatus.OVER;
						if (element.HitDetection != null)
						{
							element.HitDetection.SetActive (false);
							element.HitDetection.transform.parent = null;
						}
					}
				}
			}
		}
	}

	public override void End()
	{
		base.End ();
		Clear ();
	}

	public override void Clear()
	{
		foreach (var element in mDataList)
		{
			if (element.HitDetection)
			{
				element.HitDetection.SetActive (false);
				if (element.Target != null)
				{
					element.Target.Dettach (element.HitDetection);
				}
			}
		}
		mDataList.Clear();
	}

	/// <summary>
	/// Picks the nearest record in MOVE or HIT_DETECTION_ACTIVE by squared distance and returns the
	/// vector from that spinner to the hit unit, not normalized. It returns zero when no record
	/// qualifies.
	/// </summary>
	public override Vector3 GetHitDirection(GameUnit target)
	{
		Vector3 hitDirection = Vector3.zero;
		float minDistance = float.MaxValue;
		foreach (var element in mDataList)
		{
			if (element.mStatus == EStatus.MOVE || element.mStatus == EStatus.HIT_DETECTION_ACTIVE)
			{
				Vector3 dis = (target.GetPosition() - element.Target.GetPosition());
				if (dis.sqrMagnitude < minDistance)
				{
					minDistance = dis.sqrMagnitude;
					hitDirection = dis;
				}
			}
		}
		return hitDirection;
	}
}
