using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Online battle HUD: holds the timers, kill list and messages that responses update, and shows
/// the match result.
/// </summary>
public class UIMultiplayerPanel : MonoBehaviour
{
    public static UIMultiplayerPanel sInstance;

    public UISetFlagCountDown catchFlagCountDown;
    public UIRebirthCountDown rebirthCountDow;
    public UIMatchTimer matchTimer;
    public UIRemotePlayerName remotePlayerName;
    public UIKillList m_KillList;
    public UIMPInGameMessage mpInGameMessage;
    public GameObject ZombieFlagHint;
    public GameObject matchResult;
    public UIRoundVenus[] resultItems;

    public void Disable()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// One row per player, in the given (ranked) order; rows beyond the players are hidden.
    /// </summary>
    public void ShowMatchResult(List<VenusResultItem> result, bool isForce)
    {
        NGUITools.SetActive(matchResult, true);
        for (int i = 0; i < resultItems.Length; i++)
        {
            if (i < result.Count)
            {
                resultItems[i].Set(GetName(result[i].channelId), result[i].GetTatalCount());
                resultItems[i].Show();
            }
            else
            {
                resultItems[i].Hide();
            }
        }
    }

    string GetName(int channelId)
    {
        if (LocalPlayer.GetInstance().GetUserID() == channelId)
        {
            return LocalPlayer.GetInstance().GetDisplayName();
        }
        RemotePlayer remote = GameWorld.GetInstance().GetRemotePlayerByUserID(channelId);
        return remote != null ? remote.GetDisplayName() : string.Empty;
    }
}
