/*
 * Team-queue slot that initializes itself on Start. It shows the role through MyUpdate, or blanks
 * the slot when there is no role or the type is CREATURE_NONE. Every model it loads gets a
 * PrefabManage component attached.
 */
using UnityEngine;

//出战队列中的角色管理
public class RoleItemManage : RoleBase
{
	#region member
    public GameObject mGrid;
    public UISprite BackGround;

    #endregion

    #region API

    void Start()
    {
        Init();
    }

    void Update()
    {
    }

    public override void Init() 
    {
        // base.Init runs first; it only fills teamSkill when mRole is non-null, and it does so
        // before the CREATURE_NONE test.
        base.Init();
        // CREATURE_NONE marks an empty slot, which is shown blank.
        if (mRole != null && mRole.mType != (int)ECreatureType.CREATURE_NONE)
        {
            this.MyUpdate();
        }
        else
        {
            refresh();
        }
    }

    public override GameObject LoadPrefab(SerializedRole baseRole, int loyaltyLevel, bool isReadyToFight = true)
    {
        GameObject role = base.LoadPrefab(baseRole, loyaltyLevel, isReadyToFight);
        // The component is added to the model returned by the base loader; the model is then
        // returned to the caller.
        role.AddComponent(typeof(PrefabManage));
        return role;
    }
    #endregion
}
