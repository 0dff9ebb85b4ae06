/*
 * Shows the player's own avatar and level as an entry in the assistant queue. Clicking it makes it
 * the highlighted item and points the upgrade, equipment and compare panels at the player.
 */
using UnityEngine;

public class PlayerInAssistantQueue : RoleBase
{
    public UILabel Level;
    public SerializedPlayer mPlayerRole;

    GameObject mAvatar;

    void Start()
    {
        // Unity calls OnEnable before Start, so on the first enable the avatar already exists
        // here.
        if (mAvatar == null)
            Init();
    }

    void OnEnable()
    {
		// Destroys the previous avatar before Init loads a new one, so re-enabling leaves one
		// avatar, not two.
		GameObject.Destroy (mAvatar);
        Init();
    }

    public void Init()
    {
        mPlayerRole = GameWorld.GetInstance().GetSerializedPlayer();
        Level.text = "LV" + mPlayerRole.mLevel;

        mAvatar = LoadPrefab(mPlayerRole, 0, true);
    }

    public void OnClick()
    {
        if (mPlayerRole == null)
        {
            Init();
        }

        if(HighlightRoleItemManage != null)
        {
            HighlightRoleItemManage.HighlightBack.gameObject.SetActive(false);
        }
        if (HighlightRoleItemManage != null && HighlightRoleItemManage.HighlightBackFrame)
        {
            HighlightRoleItemManage.HighlightBackFrame.SetActive(false);
        }
        // The previous item's highlights are turned off first, so only this item stays
        // highlighted.
        HighlightRoleItemManage = this;
        HighlightRoleItemManage.HighlightBack.gameObject.SetActive(true);

        if (EquipmentListManage.GetInstance())
            EquipmentListManage.GetInstance().SetEquipmentHighLight(null);
        UIUpgrade.sRefreshPlayer(mPlayerRole);

        if(EquipmentListManage.GetInstance())
        {
            EquipmentListManage.GetInstance().SelectedIsWeapon = false;
        }

        PageSwitch.GetInstance().TeamCompare.ShowPlayer();
    }
}
