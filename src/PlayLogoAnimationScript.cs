using UnityEngine;

public class PlayLogoAnimationScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The page must be set before the menu scene loads so that it opens on the start page.
        GameStateController.sGetInstance().NextSwitchPage = PageMessage.PageStart;
        HUDManager.GetInstance().LoadMenuScene( EMenuState.MULTI_SCENE );
    }

    // Update is called once per frame
    void Update()
    {
    }
}
