/*
 * Describes one hit: its damage amount, push force, hit point, flags and attached debuffs, plus
 * helpers that classify the causing skill by ranges of ESkillType. ShareProperty hands out pooled,
 * freshly reset instances, so hit code does not have to allocate. The range checks rely on the
 * enum's ordering. Player skill types sit below CreatureMeleeAttack. Creature normal attacks run
 * from CreatureMeleeAttack to BossRangeAttack, and creature skills run from ShieldBash to
 * JumpAttack.
 */
using UnityEngine;

public class DamageProperty
{
    private static int sIndex = -1;
    /// <summary>
    /// Three-slot ring used by ShareProperty; a fourth call reuses and resets the first slot, so at
    /// most three shared instances can be held at once.
    /// </summary>
    private static DamageProperty[] sShareDamageProperty = new DamageProperty[3] { new DamageProperty(), new DamageProperty(), new DamageProperty() };
    /// <summary>
    /// Single static instance; any change a caller makes to it is seen by every later user.
    /// </summary>
    public static DamageProperty CriticalDamageProperty = new DamageProperty() { damage = 30000.0f, IsCritical = true, skillType = ESkillType.CreatureMeleeAttack };

    public EPushForceDecay PushDecayType;
    public Vector3 hitForce;
    public float PushDecayTime;

    public float damage;
    public float CriticalDamage = 1.0f;

    public Vector3 hitpoint;

    public bool IsCritical; // 一击暴杀.
    public bool IsFloatingAttack; // 浮空.

    public bool CanCauseHitState = true;
    public bool isLocal; // 仅对自己人起效(一般用于buff技能Gameunit自身效果，自己人且isLocal 意味着仅对自己生效.)
    public bool IsHelpAttack; // 别人召唤怪物攻击.
    public bool IsStaticDamage; //静态伤害
    
    public ESkillType skillType; // 施加伤害技能.
    public Transform entityTransform;

    public BuffInfo[] debuffs = null; // 附带有的BUFF
    public BuffInfo Debuff = null; // 存储当前伤害是否含debuff，GetBuff方法会将含debuff的BuffInfo存在这里

    public DamageProperty()
    {
        Reset();
    }

    private void Reset()
    {
        this.PushDecayType = EPushForceDecay.Lerp;
        this.hitForce = Vector3.zero;
        this.PushDecayTime = 0.0f;
        this.damage = 0.0f;
        this.CriticalDamage = 1.0f;
        this.hitpoint = Vector3.zero;
        this.IsCritical = false;
        this.IsFloatingAttack = false;
        this.CanCauseHitState = true;
        this.isLocal = false;
        this.IsHelpAttack = false;
        this.IsStaticDamage = false;
        this.skillType = ESkillType.PlayerNormalAttack;
        this.entityTransform = null;
        this.debuffs = null;
    }

    public static DamageProperty ShareProperty()
    {        
        // sIndex starts at -1, so successive calls hand out slots 0, 1, 2, 0, 1 and so on.
        sIndex = (++sIndex) % sShareDamageProperty.Length;
        sShareDamageProperty[sIndex].Reset();
        return sShareDamageProperty[sIndex];
    }

    public bool GetBuff(EBuffType type)
    {
        if (debuffs != null)
        {
            foreach(BuffInfo info in debuffs)
            {
                if(info.BuffType == type)
                {
                    // Stores the first matching entry for the caller to read afterwards; on no
                    // match Debuff keeps its previous value.
                    Debuff = info;
                    return true;
                }
            }
        }

        return false;
    }

    public Vector3 GetHitPoint()
    {
        return hitpoint;
    }

    public Transform GetHitTransform()
    {
        return entityTransform;
    }

    public bool IsPlayer()
    {
        // PlayerNormalAttack is the lower bound and also the value Reset assigns, so a fresh
        // property counts as a player hit.
        if (skillType >= ESkillType.PlayerNormalAttack && skillType < ESkillType.CreatureMeleeAttack)
            return true;

        return false;
    }

    public bool IsEnemyCanChangeToHitState(bool IsHitOnNormalCritical, bool IsHitOnHelpAttack)
    {
        // Any skill can force the hit state; a normal attack does so only when the enemy's
        // IsHitOnNormalCritical flag allows it.
        if ((IsNormalAttack() && IsHitOnNormalCritical) || IsSkill())
            return true;


        return false;
    }

    public bool IsNormalAttack()
    {
        return skillType == ESkillType.PlayerNormalAttack || IsCreatureNormalAttack();
    }
    
    public bool IsNormalCritical()
    {
        return IsCritical;
    }

    public bool IsCreatureNormalAttack()
    {
        // FireShieldBuff lies outside the normal-attack range but is counted as one here.
        if ((skillType >= ESkillType.CreatureMeleeAttack && skillType <= ESkillType.BossRangeAttack) || 
            skillType == ESkillType.FireShieldBuff)
        {
            return true;
        }

        return false;
    }

    public bool IsBossNormalAttack()
    {
        // Besides boss melee and ranged attacks, several online-mode attack types are listed one
        // by one.
        return skillType == ESkillType.BossMeleeAttack
            || skillType == ESkillType.BossRangeAttack || skillType == ESkillType.CF_NormalAttack
            || skillType == ESkillType.Online_CurvedShot || skillType == ESkillType.Online_CrazyRush || ESkillType.Online_PoisonGas == skillType;
    }

    public bool IsCreatureSkill()
    {
        return skillType >= ESkillType.ShieldBash && skillType <= ESkillType.JumpAttack;
    }

    public bool IsSkill()
    {
        // Two enum ranges: player skills below CreatureMeleeAttack, and creature skills from
        // ShieldBash to JumpAttack.
        if ((skillType >= ESkillType.Infect && skillType < ESkillType.CreatureMeleeAttack) || 
            ((skillType >= ESkillType.ShieldBash && skillType <= ESkillType.JumpAttack)))
            return true;
        
        return false;
    }

    /// <summary>
    /// The range here includes CF_NormalAttack, unlike the instance IsNormalAttack.
    /// </summary>
    public static bool IsNormalAttack(ESkillType skillType)
    {
        return skillType == ESkillType.PlayerNormalAttack || skillType == ESkillType.CF_NormalAttack || 
            (skillType >= ESkillType.CreatureMeleeAttack && skillType <= ESkillType.BossRangeAttack);
    }

    public static bool IsSkillAttack(ESkillType skillType)
    {
        // CF_NormalAttack is taken out of the player range here, matching the static
        // IsNormalAttack, which counts it as a normal attack.
        return (skillType >= ESkillType.Infect && skillType < ESkillType.CreatureMeleeAttack && skillType != ESkillType.CF_NormalAttack)
            || (skillType >= ESkillType.ShieldBash && skillType <= ESkillType.JumpAttack);
    }
}
