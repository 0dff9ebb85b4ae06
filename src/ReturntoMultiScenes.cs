/*
 * Leaves the running battle on click. In arena sub-mode it only ends the survival run. Other modes
 * exit the battle, save, clean up and return to the multi-scene state with the single-player page
 * queued.
 */
using UnityEngine;

public class ReturnToMultiScenes : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        if ( GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode() )
        {
            GameWorld.GetInstance().EndSurvival();
        }
        else
        {
            GameWorld.GetInstance().ExitRunningBattle();
            SaveManager.GetInstance().SaveGame();
            GameWorld.GetInstance().CleanBattle();
            // Only internet multiplayer stops time sync and closes the game-server connection;
            // other network types skip both.
            if ( GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.MultiPlayer_Internet )
            {
                TimeManager.GetInstance().SynStop();
                GameApp.GetInstance().CloseConnectionGameServer();
            }
            GameStateController.sGetInstance().SwitchState( GameStateController.EGameState.State_MultipleScene );
            GameStateController.sGetInstance().NextSwitchPage = PageMessage.PageMulti_SinglePlayerMode;
        }
    }

}
