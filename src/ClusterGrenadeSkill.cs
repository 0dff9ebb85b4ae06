/*
 * A two-stage grenade skill. Start throws a pooled grenade with an impulse. While Enable is set,
 * Update runs a state machine on mState. In state 0 the grenade gets extra downward force until
 * TimeToExplode passes. It then explodes, damages enemies in ExplodeRadius when the owner is
 * local, and scatters SmallGrenadeNum pooled grenades in an even ring. In state 1 those fall until
 * SmallGrenadeTimeToExplode, then each explodes with damage made through a separate
 * NormalAttackSkill, and the owner is told the skill finished. Clear detonates whatever is still
 * in flight; both Start and End call it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClusterGrenadeSkill : StaySkill
{
    public Vector3 ExtraDownForce;
    public float TimeToExplode;
    public float Force;
    public float ExplodeRadius;

    public int SmallGrenadeNum;
    public float SmallGrenadeReinforce;
    public float SmallGrenadeTimeToExplode;
    public float SmallGrenadeForce;
    public float SmallGrenadeExplodeRadius;

    private GameObject mGrenade;
    private float mStartTime;
    /// <summary>
    /// 0 while the main grenade flies, 1 while the small grenades fly.
    /// </summary>
    private int mState;

    private List<GameObject> mSmallGrenadeList = new List<GameObject>();
    /// <summary>
    /// The damage source for the small grenades only, so their reinforce can differ from the main
    /// blast.
    /// </summary>
    private ICharacterSkill mSmallGrenadeSkill = new NormalAttackSkill();

    public  ClusterGrenadeSkill()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);

        ClusterGrenadeSkillInfo cInfo = info as ClusterGrenadeSkillInfo;
        // Turned into a downward vector once; it is added as a force on every Update while
        // grenades fly.
        ExtraDownForce = cInfo.ExtraDownForce * Vector3.down;
        TimeToExplode = cInfo.TimeToExplode;
        Force = cInfo.Force;
        ExplodeRadius = cInfo.ExplodeRadius;
        SmallGrenadeNum = cInfo.SmallGrenadeNum;
        SmallGrenadeReinforce = cInfo.SmallGrenadeReinforce;
        SmallGrenadeTimeToExplode = cInfo.SmallGrenadeTimeToExplode;
        SmallGrenadeForce = cInfo.SmallGrenadeForce;
        SmallGrenadeExplodeRadius = cInfo.SmallGrenadeExplodeRadius;

        // The helper skill shares this skill's type and owner and is initialised from the same
        // info. Its AttackReinforce is then replaced by SmallGrenadeReinforce.
        mSmallGrenadeSkill.SkillType = SkillType;
        mSmallGrenadeSkill.SetOwner(mOwner);
        mSmallGrenadeSkill.Init(info);

        mSmallGrenadeSkill.AttackReinforce = SmallGrenadeReinforce;

        // Duration is set to 999 with mIgnoreDuration on. Completion is reported by Update through
        // OnSkillFinish after the small grenades explode.
        Duration = 999;
        mIgnoreDuration = true;
    }

    public override void Start(GameUnit gameunit)
    {
        // Any grenade left from an earlier cast is detonated first, so mGrenade and the list start
        // empty.
        Clear();

        base.Start(gameunit);

        mState = 0;
        mGrenade = ObjectPool.sGetInstance().Allocate("Entity/Grenade");
        mGrenade.transform.position = mOwner.GetPosition()+Vector3.up;
        mStartTime = Time.time;


        // Forward plus up aims 45 degrees above the owner's facing. Velocity is zeroed so the
        // pooled body keeps no earlier motion.
        Vector3 dir = mOwner.GetTransform().forward + mOwner.GetTransform().up;
        mGrenade.rigidbody.velocity = Vector3.zero;
        mGrenade.rigidbody.AddForce(dir * Force, ForceMode.Impulse);
    }

    public override void Upgrade(CreatureSkillInfo info, int level)
    {
        base.Upgrade(info, level);

        // Level 1 keeps the base values. The grenade step is rounded before it is multiplied, so
        // level 3 with step 1.6 adds 2 * 2 = 4 grenades.
        int i = level - 1;

        if (i > 0)
        {
            SmallGrenadeNum += Mathf.RoundToInt(info.GetFloatParam("SmallGrenadeNum")) * i;
            
            SmallGrenadeReinforce += info.GetFloatParam("SmallGrenadeReinforce") * i;
        }
    }

    public override void Update()
    {
        base.Update();

        if (Enable)
        {
            if (mState == 0)
            {
                // Extra force on top of physics gravity makes the arc drop faster.
                mGrenade.rigidbody.AddForce(ExtraDownForce);
                if (Time.time - mStartTime > TimeToExplode)
                {
                    // The clock restarts so state 1 measures SmallGrenadeTimeToExplode from the
                    // first blast.
                    mStartTime = Time.time;

                    mState++;

                    // Only the local owner applies damage; on other copies the blast is effects
                    // and sound only.
                    if(mOwner.IsLocal())
                    {
                         List<GameUnit> list = mOwner.GetPotentialEnemiesByDistance(mGrenade.transform.position,ExplodeRadius);

                        foreach (GameUnit gameUnit in list)
                        {
                            if (gameUnit.isCanBeHit)
                            {
                                DamageProperty damage = mOwner.MakeDamageToEnemy(gameUnit, this);
                                gameUnit.OnGeneralHit(mOwner, damage);
                            }
                        }
                        
                    }
                    ObjectPool.sGetInstance().Deallocate(mGrenade);

                    VFXManager.GetInstance().CreateObject("ZB_effect/fx005_baozhadan", mGrenade.transform.position, 2, false, false, 1f);

                    // 播放音效
                    mOwner.PlaySound(ESoundName.sound_rifle_blow);

                    mSmallGrenadeList.Clear();

                    // Even yaw spacing: 4 grenades sit 90 degrees apart. With a count of 0 the
                    // loop is skipped and state 1 simply waits out its timer.
                    float gap = 360f / SmallGrenadeNum;
                    for (int i = 0; i < SmallGrenadeNum;i++)
                    {
                        GameObject small = ObjectPool.sGetInstance().Allocate("Entity/Grenade");
                        small.transform.position = mGrenade.transform.position;

                        // Each small grenade launches along the main grenade's forward plus up,
                        // turned about the world Y axis by its share of the circle.
                        Vector3 dir = Quaternion.Euler(0, i * gap,0) * (mGrenade.transform.forward + mGrenade.transform.up);
                        small.rigidbody.velocity = Vector3.zero;
                        small.rigidbody.AddForce(dir * SmallGrenadeForce, ForceMode.Impulse);

                        mSmallGrenadeList.Add(small);
                    }

                    // Cleared so Clear does not detonate the main grenade a second time.
                    mGrenade = null;
                }
            }
            else if (mState == 1)
            {
                // The small grenades get the same extra downward force each frame.
                foreach (GameObject go in mSmallGrenadeList)
                {
                    go.rigidbody.AddForce(ExtraDownForce);
                }

                if (Time.time - mStartTime > SmallGrenadeTimeToExplode)
                {

                    // Disabled first, so Update does not repeat this blast on later frames.
                    Enable = false;

                    for (int i = 0; i < mSmallGrenadeList.Count;i++)
                    {
                        VFXManager.GetInstance().CreateObject("ZB_effect/fx005_baozhadan", mSmallGrenadeList[i].transform.position, 2, false, false, 1f);
                        ObjectPool.sGetInstance().Deallocate(mSmallGrenadeList[i]);

                        // As with the main blast, only the local owner deals damage, here through
                        // the helper skill.
                        if (mOwner.IsLocal())
                        {
                            List<GameUnit> list = mOwner.GetPotentialEnemiesByDistance(mSmallGrenadeList[i].transform.position,SmallGrenadeExplodeRadius);

                            foreach (GameUnit gameUnit in list)
                            {
                                if (gameUnit.isCanBeHit)
                                {
                                    DamageProperty damage = mOwner.MakeDamageToEnemy(gameUnit, mSmallGrenadeSkill);
                                    gameUnit.OnGeneralHit(mOwner, damage);
                                }
                            }
                        }
                    }

                    mOwner.PlaySound(ESoundName.sound_rifle_blow);

                    mSmallGrenadeList.Clear();

                    // Completion is signalled only here; neither End nor Clear calls
                    // OnSkillFinish.
                    mOwner.OnSkillFinish(SkillType);
                }
            }
        }
    }

    public override void End()
    {

        base.End();

        Clear();
    }

    /// <summary>
    /// Explodes anything still in flight at once.
    /// </summary>
    public override void Clear()
    {
        // Cleared first, so Update does not act on the objects released below.
        Enable = false;

        // A grenade still in state 0 blasts with ExplodeRadius and this skill's damage. Small
        // grenades below use their own radius and the helper skill.
        if (mGrenade != null)
        {
            if (mOwner.IsLocal())
            {
                List<GameUnit> list = mOwner.GetPotentialEnemiesByDistance(mGrenade.transform.position, ExplodeRadius);

                foreach (GameUnit gameUnit in list)
                {
                    if (gameUnit.isCanBeHit)
                    {
                        DamageProperty damage = mOwner.MakeDamageToEnemy(gameUnit, this);
                        gameUnit.OnGeneralHit(mOwner, damage);
                    }
                }
            }
            ObjectPool.sGetInstance().Deallocate(mGrenade);
            VFXManager.GetInstance().CreateObject("ZB_effect/fx005_baozhadan", mGrenade.transform.position, 2, false, false, 1f);
            mOwner.PlaySound(ESoundName.sound_rifle_blow);
            mGrenade = null;
        }

        // Skipped when nothing is queued, so no sound plays for an empty list.
        if (mSmallGrenadeList.Count > 0)
        {
            for (int i = 0; i < mSmallGrenadeList.Count; i++)
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/fx005_baozhadan", mSmallGrenadeList[i].transform.position, 2, false, false, 1f);
                ObjectPool.sGetInstance().Deallocate(mSmallGrenadeList[i]);

                if (mOwner.IsLocal())
                {
                    List<GameUnit> list = mOwner.GetPotentialEnemiesByDistance(mSmallGrenadeList[i].transform.position, SmallGrenadeExplodeRadius);

                    foreach (GameUnit gameUnit in list)
                    {
                        if (gameUnit.isCanBeHit)
                        {
                            DamageProperty damage = mOwner.MakeDamageToEnemy(gameUnit, mSmallGrenadeSkill);
                            gameUnit.OnGeneralHit(mOwner, damage);
                        }
                    }
                }
            }

            mOwner.PlaySound(ESoundName.sound_rifle_blow);

            mSmallGrenadeList.Clear();
        }
    }
}
