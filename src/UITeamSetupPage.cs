using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Team setup before a battle; lives until the battle starts. When a soldier joins the team the
/// total bonus label is recalculated.
/// </summary>
public class UITeamSetupPage
{
    static UITeamSetupPage sInstance;

    public UITotalFightInfoLabel TotalFightInfoLabel;

    public static UITeamSetupPage sGetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new UITeamSetupPage();
        }
        return sInstance;
    }

    public static void sRelease()
    {
        sInstance = null;
    }

    /// <summary>
    /// The stored companion highlighted in the grid joins the fight: it takes the first empty
    /// fighting slot (the first slot when both are taken), the companion it replaces goes back to
    /// storage in its place, and the change is saved and shown on the slots, the grid and the label.
    /// </summary>
    public void ClickReadyForJoin()
    {
        List<SerializedAssistant> repo = GameWorld.GetInstance().GetAssistantRepo();
        int index = repo.IndexOf(RoleBase.HighRole);
        if (index >= 0)
        {
            List<SerializedAssistant> fighting = GameWorld.GetInstance().GetAssistantFightingList();
            int slot = Math.Max(0, fighting.FindIndex(assistant => assistant.mType == (int)ECreatureType.CREATURE_NONE));
            SerializedAssistant replaced = fighting[slot];
            fighting[slot] = repo[index];
            repo.RemoveAt(index);
            if (replaced.mType != (int)ECreatureType.CREATURE_NONE)
            {
                repo.Insert(index, replaced);
            }
            SaveManager.GetInstance().SaveGame();
            foreach (TeamTitleRoleManage card in Object.FindObjectsOfType<TeamTitleRoleManage>())
            {
                card.Init();
            }
            GridManage.GetInstance().Refresh();
        }
        if (TotalFightInfoLabel != null)
        {
            TotalFightInfoLabel.CalculateTotalEffect();
        }
    }
}
