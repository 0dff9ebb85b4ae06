/*
 * Portal to the next level. Show spawns the whirlwind effect at the portal point and clears
 * inRange. Update then watches the horizontal distance from the local player and shows a confirm
 * box (event 80) when the player enters the radius, closing it when they leave. Confirming hides
 * the portal, starts the level fade and removes the effect. Declining opens a quit warning whose
 * yes quits to the start page and whose no closes the box.
 */
using UnityEngine;

/**
* 下一关（无线模式）的传送门
* 加在一个空的GameObject上就行
* 可以GameObject里的脚本上设置传送门的位置（与LocalPlayer距离小于radius时会弹消息，选进入会跳到下一关）
*/
public class NextLevelEntry : MonoBehaviour, UIMsgListener
{
    public GameObject point;
    public string vfxPrefab = "ZB_effect/vfx_zomsolider_whirlwind_01";
    public float radius = 3;

    private GameObject vfx;
    private bool inRange;

	void Start()
    {
    }

    /// <summary>
    /// Uses this object's own transform when no point is assigned.
    /// </summary>
    Transform GetPoint()
    {
        if (null != point)
            return point.transform;
        else
            return transform;
    }
	
    public void Show()
    {
        Transform point = GetPoint();
        vfx = VFXManager.GetInstance().CreateObject(vfxPrefab, point, Vector3.up, point.forward, 999, false, true, 1, 1);
        vfx.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        inRange = false;
    }

    void ShowMessage()
    {
        string msg = LocalizationManager.GetInstance().GetString("ARENA_NEXT");
        UIMsgBox.instance.ShowMessage(this, msg, 3, 80);
    }

	void Update()
    {
        if (GameLogic.isPause)
        {
            return;
        }
        // Height is zeroed so only ground distance counts. Squared distance is compared with
        // radius squared: with radius 3 the limit is 9, and an offset of (2, 0, 2) gives 8, so the
        // player is in range.
        Vector3 player = LocalPlayer.GetInstance().GetPosition() - GetPoint().position;
        player.y = 0;
        float dist = Vector3.SqrMagnitude(player);
        // inRange stops the message from being reopened every frame while the player stays inside.
        // At exactly radius squared, neither branch fires and the state is kept.
        if (!inRange)
        {
            if (dist < radius * radius)
            {
                ShowMessage();
                inRange = true;
            }
        }
        else if (dist > radius * radius)
        {
            UIMsgBox.instance.CloseMessage();
            UIMessageBox.GetInstance().PopWarningManage.Hide();
            inRange = false;
        }
	}

    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == 80)
        {
            UIMsgBox.instance.CloseMessage();
            if (buttonId == UIMsg.UIMsgButton.OK)
            {
                // Deactivating the object stops Update, so the prompt cannot reappear during the
                // fade.
                gameObject.SetActive(false);
                UISurvivalHUD.sInstance.levelFade.Show();
                VFXManager.GetInstance().DeleteObject(vfx);
                vfx = null;
            }
            else//还要显示二级菜单
            {
                UIMessageBox.GetInstance().PopWarningManage.ShowWarningTip(
                    "MESSAGE_ARENAQUIT",
                    new PopWarningManage.Delegate(OnQuit)
                    );
                // The no-callback is assigned after ShowWarningTip, which receives only the
                // yes-callback.
                UIMessageBox.GetInstance().PopWarningManage.mDelegate_NO = new PopWarningManage.Delegate(OnQuitNo);
            }
            
        }
    }

    void OnQuit()
    {
        gameObject.SetActive(false);

        UIPauseMenu.GeneralOnQuit(PageMessage.PageStart);
    }

    void OnQuitNo()
    {
        UIMsgBox.instance.CloseMessage();
    }
}
