/*
 * Puts a timed fire shield effect on each friendly unit in play when the skill is cast. Once the
 * shield time passes, it swaps each shield for a short explosion that hits units near it using a
 * separate damage factor. Start spawns the shields and registers them as hit detectors through the
 * StaySkill base. Update watches the shared timer and fires the explosions once, and Clear removes
 * the shields without exploding them. GetEffectUnits picks the affected units the same way for
 * both phases.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireShieldSkill : StaySkill
{
    private float mExplosionRadius;
    private float mExplosionDamage;
    private float mShieldDuration;
    private List<GameObject> mShieldList = new List<GameObject> ();
    public FireShieldSkill () : base ()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        FireShieldSkillInfo fireshieldSkillInfo = (FireShieldSkillInfo)info;
        mExplosionRadius = fireshieldSkillInfo.explosionRadius;
        // The explosion damage factor comes from explosionReinforce. GetAttackReinforce returns it
        // in place of AttackReinforce once the shield phase is over.
        mExplosionDamage = fireshieldSkillInfo.explosionReinforce;
        mShieldDuration = fireshieldSkillInfo.shieldDuration;
    }

    public override void Upgrade (CreatureSkillInfo info, int level)
    {
        base.Upgrade (info, level);
        // Level 1 keeps the base values, and each level above 1 adds one increment. For example,
        // level 3 adds twice the per-level radius and twice the per-level damage.
        if (level > 1) {
            level--;
            FireShieldSkillInfo fireshieldSkillInfo = (FireShieldSkillInfo)info;
            mExplosionRadius += level * fireshieldSkillInfo.FireShieldLevelUp.explosionRadius;
            mExplosionDamage += level * fireshieldSkillInfo.FireShieldLevelUp.explosionReinforce;
        }
    }

    public override void Start (GameUnit gameunit)
    {
        base.Start (gameunit);

        mShieldList.Clear ();

        var units = GetEffectUnits ();
        foreach (var unit in units) {
            if (unit != null&&unit.InPlayingState()) {
                // The shield is parented to the unit 1.5 units above it, faces the unit's forward
                // direction, and lasts mShieldDuration.
                GameObject shield = VFXManager.GetInstance ().CreateObject (PrefabName.VFX_ZOMPREIST_SHIELD, unit.GetTransform (), Vector3.up * 1.5f, unit.GetTransform ().forward, mShieldDuration, true, true);
                mShieldList.Add (shield);
                // Registering the shield as a trigger makes enemies that touch it go through
                // DoAttack. The 99 is the hit-check duration handed to the detector.
                AddHitDetection (shield, 99f);
                unit.PlaySoundLoop (ESoundName.sound_firehell, mShieldDuration);
            }
        }
    }

    public override float GetAttackReinforce ()
    {
        // While the shields are up, the normal reinforce applies. After mShieldDuration, the
        // explosion factor applies, so explosion hits use it.
        if (mTimer.GetTimeSpan () > mShieldDuration) {
            return mExplosionDamage;
        }
        return AttackReinforce;
    }

    public override ESkillType GetSkillType ()
    {
        return ESkillType.FireShieldBuff;
    }
    public override void Update ()
    {
        base.Update ();

        // The mShieldList.Count > 0 check makes this block run only once per cast. The list is
        // emptied right below, and only Start fills it again.
        if (Enable && mTimer.GetTimeSpan () > mShieldDuration && mShieldList.Count > 0) {
            foreach (var shield in mShieldList) {
                VFXManager.GetInstance ().DeleteObject (shield);
            }
            mShieldList.Clear ();
            var units = GetEffectUnits ();
            foreach (var unit in units) {
                if (unit != null&&unit.InPlayingState()) {
                    // The explosion sits half a unit above the unit and lasts 1 second.
                    var explosion = VFXManager.GetInstance ().CreateObject (PrefabName.VFX_FIRESHIELD_EXPLOSION, unit.GetTransform (), Vector3.up * 0.5f, unit.GetTransform ().forward, 1, true, false);
                    AddHitDetection (explosion, 99f);

                    // Resizing happens only on the owning client. AddHitDetection sets up no
                    // collider or trigger on other clients.
                    if (mOwner.IsLocal ()) {
                        Collider collider = explosion.GetComponent<Collider> ();
                        if (collider != null) {
                            if (collider is SphereCollider) {
                                (collider as SphereCollider).radius = mExplosionRadius;
                            } else if (collider is BoxCollider) {
                                // A box collider is scaled on X and Z instead of being given a
                                // radius. For example, a radius of 5 gives a scale of 2, and a
                                // radius of 10 gives a scale of 4.
                                float scale = mExplosionRadius / 5 * 2;
                                explosion.transform.localScale = new Vector3 (scale, 1, scale);
                            }
                        } else {
                            Debug.LogError ("no SphereCollider in GameObject : " + explosion);
                        }
                    }

                    unit.PlaySound (ESoundName.sound_firehit);
                }
            }

            // The owner is told the skill is finished right after the explosions are spawned.
            mOwner.OnSkillFinish (SkillType);
        }
    }
    /// <summary>
    /// An assistant affects every unit of its leader. Any other owner affects friends within
    /// distance 10.
    /// </summary>
    GameUnit[] GetEffectUnits ()
    {
        if (mOwner.GameUnitType == EGameUnitType.ASSISTANT) {
            return ((Assistant)mOwner).GetLeader ().GetAllUnits ();
        }
        return mOwner.GetFriendsByDistance(10).ToArray ();
    }
    /// <summary>
    /// The base rejects units it has no timer for. Here an unknown unit gets a new HitInterval
    /// timer and counts as ready at once, so the shield and explosion can hit units not tracked at
    /// Start.
    /// </summary>
    public override bool CheckHitTimerReady (GameUnit unit)
    {
        if (mCheckHitTimers.ContainsKey (unit)) {
            return mCheckHitTimers [unit].Ready ();
        }
        mCheckHitTimers.Add (unit, new Timer (HitInterval));
        return true;
    }

    /// <summary>
    /// Removes the shields without spawning explosions. Setting Enable to false keeps Update from
    /// running the explosion phase later.
    /// </summary>
    public override void Clear ()
    {
        foreach (var shield in mShieldList) {
            VFXManager.GetInstance ().DeleteObject (shield);
        }
        mShieldList.Clear ();
        Enable = false;
    }
}
