/*
 * Holds combat tuning numbers as a Unity component and exposes the scene's copy through a static
 * reference that Init sets. Callers read per-type fight settings, skill settings, and hit points,
 * attack and defense scaled by level. A lookup that finds nothing falls back to a shared static
 * default or to null. Init must run before GetInstance returns anything but null and before the
 * squared come-to-player distance holds a usable value.
 */
using UnityEngine;

public class FightConfig : MonoBehaviour
{
    /// <summary>
    /// Set only by Init, so it stays null until some instance calls it; a later Init call from
    /// another instance replaces it.
    /// </summary>
    private static FightConfig me;
    public int   HP;
    public float AttackPower;
    public float DefensePower;
    public float MoveSpeed;
    public float CritProbability;
    public float ComboInterval;
    public float TurnSpeed = 15.0f;
    public float MoveToIdleTime = 0.1f;
    public float AutoTargetAngle;
    public float AutoTargetRadius;
    public float AssistFindTargetRadius = 5.0f;
    public float AssistFindTargetAngle = 120.0f;
    public float DashSpeed;
    public float DashStopDistance;
    public float PlayerAutoMoveInputTolerance = 0.2f;
    public float PlayerComboTurnSpeedDeg = 360;
  
    public float ASSISTANT_IDLE_DISTANCE = 4.0f;
    /// <summary>
    /// Hidden from the Inspector, so the field keeps 4 unless code changes it; Init squares it into
    /// ASSISTANT_COME_TO_PLAYER_DISTANCE_SQR.
    /// </summary>
    [HideInInspector]
    public float ASSISTANT_COME_TO_PLAYER_DISTANCE = 4.0f;
    public float ASSISTANT_FOLLOW_DISTANCE = 5.0f;
    public float ASSISTANT_ATTACK_FOLLOW_DISTANCE = 10.0f;
    public bool MOVE_TO_PLAYER = true;
    /// <summary>
    /// Filled only by Init and 0 before that; with the default distance of 4 it becomes 16.
    /// </summary>
    public float ASSISTANT_COME_TO_PLAYER_DISTANCE_SQR { get; set; }
    public FightElement[] FightSettings;
    public GunElement BulletSetting;
    public PlayGunSetting GunSetting;
    public int HpGrowing = 100;
    public float DefensePowerGrowing = 10.0f;
    public float AttackPowerGrowing = 10.0f;
    public PlayerSkillSeting PlayerSkillSettings;
    /// <summary>
    /// One shared instance, returned both by GetDefault and by GetByType on a miss, so any change
    /// to it is seen by every caller that received it.
    /// </summary>
    public static FightElement DefaultSetting = new FightElement();
    /// <summary>
    /// Static fallbacks read by the static getters at the end of the class; all instances share
    /// them.
    /// </summary>
    public static float DefaultTargetAngle = 120.0f;
    public static float DefaultComboInerval = 5.0f;
    public static float DefaultAutoTargetRadius = 3.0f;
    
    
    /// <summary>
    /// Read through mFightConfig by LocalPlayer.InitColorInfor, which copies these two values into
    /// slot 5 of the shared color tables.
    /// </summary>
    public Color afterContinueColor;
    public float afterContinueColorBlinkInterval;

    public bool IsAutoCombo = true;

    public bool IsCameraFixed = true;

    public static FightConfig GetInstance()
    {
        return me;
    }

    public void Init()
    {
        // Registers this component as the one GetInstance returns, then derives the squared
        // distance; later edits to ASSISTANT_COME_TO_PLAYER_DISTANCE are not reflected until Init
        // runs again.
        me = this;
        ASSISTANT_COME_TO_PLAYER_DISTANCE_SQR = ASSISTANT_COME_TO_PLAYER_DISTANCE * ASSISTANT_COME_TO_PLAYER_DISTANCE;
    }

    /// <summary>
    /// Scans FightSettings in array order and returns the first entry whose m_FightType matches, so
    /// a later duplicate of the same type is never reached; with no match the shared DefaultSetting
    /// is returned.
    /// </summary>
    public FightElement GetByType(EFightType fightType)
    {
        foreach (FightElement setting in FightSettings)
        {
            if (setting.m_FightType == fightType)
            {
                return setting;
            }
        }
        return GetDefault();
    }

    /// <summary>
    /// Routes each skill type to its field inside either m_PlayerInitiativeSkillSetting or
    /// m_PlayerPassiveSkillSetting of PlayerSkillSettings; any type not listed falls to default and
    /// returns null, so callers must handle a null result.
    /// </summary>
    public SkillSetting GetSkillByType(ESkillType skillType)
    {
        switch (skillType)
        {
            case ESkillType.Infect:
                return PlayerSkillSettings.m_PlayerInitiativeSkillSetting.m_InfectSkillSetting;
            case ESkillType.Command:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_CommandSkillSetting;
            case ESkillType.Force:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_ForceSkillSetting;
            case ESkillType.Spray:
                return PlayerSkillSettings.m_PlayerInitiativeSkillSetting.m_SpraySkillSetting;
            case ESkillType.Drive:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_DriveSkillSetting;
            case ESkillType.Morale:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_MoraleSkillSetting;
            case ESkillType.Inspire:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_InspireSkillSetting;
            case ESkillType.Reckless:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_RecklessSkillSeting;
            case ESkillType.SharpTeeth:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_SharpTeethSkillSetting;
            case ESkillType.CrazyRush:
                return PlayerSkillSettings.m_PlayerInitiativeSkillSetting.m_CrazyRushSetting;
            case ESkillType.BloodThirsty:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_BloodThirstySkillSetting;
            case ESkillType.Venom:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_VenomSkillSetting;
            case ESkillType.AllAttack:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_AllAttackSkillSetting;
            case ESkillType.Horror:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_HorrorSkillSetting;
            case ESkillType.Carrion:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_CarrionSkillSetting;
            case ESkillType.Fart:
                return PlayerSkillSettings.m_PlayerInitiativeSkillSetting.m_FartSkillSetting;
            case ESkillType.BodyOdour:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_BodyOdourSkillSettiing;
            case ESkillType.Encourage:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_EncourageSkillSetting;
            case ESkillType.Berserker:
                return PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_BerserkerSkillSetting;

            case ESkillType.Online_CrazyRush:
                return PlayerSkillSettings.m_PlayerInitiativeSkillSetting.m_OnlineCrazyRushSkillSetting;
            case ESkillType.Online_PoisonGas:
                return PlayerSkillSettings.m_PlayerInitiativeSkillSetting.m_OnlinePoisonGasSkillSetting;
            case ESkillType.Online_CurvedShot:
                return PlayerSkillSettings.m_PlayerInitiativeSkillSetting.m_OnlineCurvedShotSkillSetting;

            default:
                return null;

        }
    }

    /// <summary>
    /// The level is clamped to 1..25 before scaling, so level 0 counts as 1 and level 40 counts as
    /// 25. Example: HP 500 with the default HpGrowing of 100 at level 3 gives 500 + 2 * 100 = 700,
    /// and the cap is HP + 24 * HpGrowing.
    /// </summary>
    public int GetHP(int lvl)
    {
        lvl = Mathf.Clamp(lvl, 1, 25);
        return HP + (lvl - 1) * HpGrowing;
    }

    /// <summary>
    /// Uses the same clamp as GetHP; the int cast truncates the float sum toward zero. For example,
    /// AttackPower 12.5 with growth 10 at level 2 gives 22.5, which returns as 22.
    /// </summary>
    public int GetAttackPower(int lvl)
    {
        lvl = Mathf.Clamp(lvl, 1, 25);
        return (int)(AttackPower + (lvl-1) * AttackPowerGrowing);
    }

    /// <summary>
    /// Clamped and truncated like GetAttackPower; DefensePower 5 with the default growth of 10 at
    /// level 25 returns 5 + 24 * 10 = 245.
    /// </summary>
    public int GetDefensePower(int lvl)
    {
        lvl = Mathf.Clamp(lvl, 1, 25);
        return (int)(DefensePower + (lvl-1)*DefensePowerGrowing);
    }

    /// <summary>
    /// Instance getters return the serialized values unchanged, with no level scaling.
    /// </summary>
    public float GetMoveSpeed()
    {
        return MoveSpeed;
    }

    public float GetComboInterval()
    {
        return ComboInterval;
    }

    public float GetAutoTargetAngle()
    {
        return AutoTargetAngle;
    }

    public float GetAutoTargetRadius()
    {
        return AutoTargetRadius;
    }

    /// <summary>
    /// Static fallbacks need no instance, so they work even before Init has set the static
    /// reference.
    /// </summary>
    public static FightElement GetDefault()
    {
        return DefaultSetting;
    }

    public static float GetDefaulAutoTargetAngle()
    {
        return DefaultTargetAngle;
    }

    public static float GetDefaultComboInterval()
    {
        return DefaultComboInerval;
    }

    public static float GetDefaultAutoTargetRadius()
    {
        return DefaultAutoTargetRadius;
    }
}
