using UnityEngine;

/// <summary>
/// Win result panel: records the level as finished and saves; its continue button leads to the
/// settlement page.
/// </summary>
public class ResultManage : MonoBehaviour
{
    public GameObject ContinueButton;

    void Awake()
    {
        UIEventListener.Get(ContinueButton).onClick += OnContinue;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        GameLevel.GetInstance().FinishCurrentLevel();
        SaveManager.GetInstance().SaveGame();
    }

    void OnContinue(GameObject go)
    {
        GameStateController.sGetInstance().NextSwitchPage = PageMessage.PageSettle;
        GameStateController.sGetInstance().SwitchState(GameStateController.EGameState.State_RewardMenu);
    }
}
