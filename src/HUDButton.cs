/*
 * Routes a HUD button click by its HUDButtonType. CONTINUE resumes the player through the game
 * world. QUIT either ends the survival run in arena sub-mode or passes the quit to the pause menu.
 * RESTART shows a confirmation warning and, through its callback, swaps the death popup for the
 * suggest page. NONE and any other type do nothing on click.
 */
using UnityEngine;

public class HUDButton : MonoBehaviour
{
    public UIPauseMenu mUIPauseMenu;
    public HUDButtonType HUDButtonType = HUDButtonType.NONE;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnClick()
    {
        if ( this.HUDButtonType == HUDButtonType.CONTINUE )
        {
            GameWorld.GetInstance().PlayerContinue();
        }
        else if ( this.HUDButtonType == HUDButtonType.QUIT )
        {
            if ( GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode() )
            {
                HudPopup.GetInstance().HideFail();
                GameWorld.GetInstance().EndSurvival();
            }
            else
            {
                mUIPauseMenu.OnQuitButton( null );
            }
        }
        else if ( this.HUDButtonType == HUDButtonType.RESTART )
        {
            GameObject go = InGameHUD.GetInstance().SuggestPage;
            // The flag is set before the warning appears, so the suggest page is already marked to
            // continue when OnToSugguest activates it.
            go.GetComponent<UISuggest>().shouldContinue = true;
            UIMessageBox.GetInstance().PopWarningManage.ShowWarningTip( "MESSAGE_RESTART", this.OnToSugguest );
        }
    }

    private void OnToSugguest()
    {
        InGameHUD.GetInstance().PlayerDeadPopup.gameObject.SetActive( false );
        InGameHUD.GetInstance().SuggestPage.SetActive( true );
    }
}
