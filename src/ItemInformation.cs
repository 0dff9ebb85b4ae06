using UnityEngine;

/// <summary>
/// One entry of the level list; id indexes GameLevel.LevelName. A click on an unlocked level
/// starts its battle.
/// </summary>
public class ItemInformation : MonoBehaviour
{
    public int id;

    void OnClick()
    {
        GameLevel level = GameLevel.GetInstance();
        if (level.LevelSet[id])
        {
            UMeng.PlayLevel(UMeng.PLAY_LEVEL, level.LevelName[id], id);
            GameStateController.sBeginBattleState(level.LevelName[id]);
        }
    }
}
