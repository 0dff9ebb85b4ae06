/*
 * Configures a rifle-armed assistant with a plain range attack as its normal skill and three
 * numbered variants. RapidCannon and ClusterGrenade are bound to their own states, and rifle
 * states fill the four help slots. OnRiflemanRangeAttackState spawns the muzzle effect and firing
 * sound, and OnHitTarget adds impact feedback. Entering flag mode also returns an active Mark
 * object to the HUD pool.
 */
using UnityEngine;

public class RiflemanZombie : Assistant
{
    public RiflemanZombie()
        : base()
    {
        mCreatureType = ECreatureType.RIFLEMAN_ZOMBIE;
        mAnimNames = new string[(int)EAnimNames.Count] {
            "Base.Idle",
            "Base.Run",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            "Base.Attack1",
            "Base.Attack2",
            "Base.Attack3",
            "Base.RapidShoot",
            "Base.ClusterGrenade",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown"
        };
    }

    public override void Init()
    {
        base.Init();

        RangeAttackSkill normalSkill = InitSkill(ESkillType.CreatureRangeAttack) as RangeAttackSkill;
        InitSkill(ESkillType.CreatureRangeAttack1);
        InitSkill(ESkillType.CreatureRangeAttack2);
        InitSkill(ESkillType.CreatureRangeAttack3);
        InitSkill(ESkillType.RapidCannon, RAPID_CANNON_STATE);
        InitSkill(ESkillType.ClusterGrenade, CLUSTER_GRENADE_STATE);

        // Here the help slots are filled before SetNormalSkill, and SetRandomSkill still runs
        // last.
        mHelpAttackStates[0] = ASSISTANT_RIFLE_ATTACK;
        mHelpAttackStates[1] = ASSISTANT_RIFLE_ATTACK1;
        mHelpAttackStates[2] = ASSISTANT_RIFLE_ATTACK2;
        mHelpAttackStates[3] = ASSISTANT_RIFLE_ATTACK3;
        SetNormalSkill(normalSkill, ASSISTANT_RIFLE_ATTACK);
        SetRandomSkill();
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        if (skillType == ESkillType.CreatureRangeAttack ||
            skillType == ESkillType.CreatureRangeAttack1 ||
            skillType == ESkillType.CreatureRangeAttack2 ||
            skillType == ESkillType.CreatureRangeAttack3 ||
            skillType == ESkillType.RapidShoot)
        {
            // RapidShoot counts as a plain shot for sound.
            target.PlaySound(ESoundName.sound_hit_sharp);
        }
        else if (skillType == ESkillType.RapidCannon)
        {
            // The explosion effect is placed at the target's head and faces opposite the target's
            // forward.
            VFXManager.GetInstance().CreateObject("ZB_effect/fx005_baozhadan", target.headTransform, Vector3.zero, -target.GetTransform().forward, 5.0f);
            target.PlaySound(ESoundName.sound_rifle_blow);
        }
    }

    public override void OnRiflemanRangeAttackState()
    {
        // TransformDirection rotates the local offset by the rifleman's rotation, ignoring scale
        // and position. So the muzzle point turns with the unit.
        Vector3 pos = GetTransform().TransformDirection(new Vector3(1.0f, 1.88f, 2.52f));
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_rifleman_fire",GetTransform(),pos,GetTransform().forward, 3.0f, true);

        PlaySound(ESoundName.sound_rifle_attack);
    }

	public override void EnterFlagMode ()
    {
        base.EnterFlagMode();
        // Runs after base flag-mode handling. Release is skipped when Mark is missing or already
        // inactive.
        if (Mark != null && Mark.activeSelf)
        {
            ObjectPool.sGetInstance().HUDDeallocate(Mark);
        }
	}
}
