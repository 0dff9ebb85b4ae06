/*
 * Team title slot bound to a fight slot. Each time it is enabled, it loads the assistant fighting
 * in mSlot and shows it, or blanks itself when that slot is empty.
 */
using UnityEngine;

public class TeamTitleRoleManage : RoleBase
{
    #region member
    public EFightSlot mSlot;
    #endregion

    #region API
    void Start()
    {

    }

    void Update()
    {
    }

    public override void Init()
    {
        mRole = GameWorld.GetInstance().GetAssistantFighting((int)mSlot);
        // base.Init runs only for a real role, after mRole has been reloaded from the game world;
        // a null or CREATURE_NONE role goes to refresh.
        if (mRole != null && mRole.mType != (int)ECreatureType.CREATURE_NONE)
        {
            base.Init();
            this.MyUpdate();
        }
        else
        {
            refresh();
        }
    }

    public void OnEnable()
    {
       // Re-reading on every enable keeps the slot in step with the fighting team, which can
       // change while the slot is disabled.
       Init();
      
    }
    #endregion
}
