using UnityEngine;

/// <summary>
/// Base of the menu panels that show a role: loads the role's model (with its weapon and hat) under
/// RolePosition, keeps it as RoleObj, and sets creature icons.
/// </summary>
public class UIPageController : MonoBehaviour
{
    public enum ECommon
    {
        // From this level on a companion shows its advanced model and portrait.
        MAXLEVEL = CreatureParameter.MAX_LEVEL,
    }

    // Parent of the loaded model; this object when unset.
    public Transform RolePosition;

    [System.NonSerialized]
    public GameObject RoleObj;

    /// <summary>
    /// Loads the model of a creature type for the menus: skillModel and isAdvance pick the prefab
    /// as ResDatabase does; a role not ready to fight stands still.
    /// </summary>
    public static GameObject LoadPrefabInMenu(ECreatureType type, int skillModel, bool isAdvance, Transform parent, EqType weaponType, EqType hatType, bool isReadyToFight)
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(ResDatabase.GetInstance().Get(type, skillModel, isAdvance)));
        if (parent != null)
        {
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        GameWorld.ChangeWeapon(go, weaponType);
        GameWorld.ChangeHat(go, hatType);
        Animator ani = go.GetComponent<Animator>();
        if (ani != null)
        {
            ani.speed = isReadyToFight ? 1f : 0f;
        }
        return go;
    }

    /// <summary>
    /// Replaces the shown model by the role's; an elite companion or one at MAXLEVEL gets the
    /// advanced model.
    /// </summary>
    public virtual GameObject LoadPrefab(SerializedRole baseRole, int level, bool isReadyToFight = true)
    {
        DeleTitleRole();
        SerializedAssistant assistant = baseRole as SerializedAssistant;
        bool isAdvance = level >= (int)ECommon.MAXLEVEL || (assistant != null && assistant.mColorTeamSkill != (int)ESkillType.TeamSkillNone);
        RoleObj = LoadPrefabInMenu((ECreatureType)baseRole.mType, -1, isAdvance, RolePosition != null ? RolePosition : transform,
                                   baseRole.mEquipments.GetWeaponType(), baseRole.mEquipments.GetHatType(), isReadyToFight);
        return RoleObj;
    }

    public void DeleTitleRole()
    {
        if (RoleObj != null)
        {
            RoleObj.transform.parent = null;
            Destroy(RoleObj);
            RoleObj = null;
        }
    }

    public GameObject DuplicateRole()
    {
        return RoleObj != null ? (GameObject)Object.Instantiate(RoleObj) : null;
    }

    public void SetIcon(UISprite icon, ECreatureType type, bool isElite = false)
    {
        icon.spriteName = "Icon_" + (isElite ? "sp" : "") + IconName(type);
    }

    public void SetHeadPortrait(UISprite icon, ECreatureType type, int level)
    {
        SetIcon(icon, type, level >= (int)ECommon.MAXLEVEL);
    }

    // Portrait names as the HUD uses them (Assistant.SetHeadPortrait): SOLDIER_ZOMBIE -> "soldier".
    static string IconName(ECreatureType type)
    {
        if (type == ECreatureType.PLAYER)
        {
            return "soldier";
        }
        return type.ToString().Replace("_ZOMBIE", "").ToLower();
    }
}
