using UnityEngine;

/// <summary>
/// The skill tree page: refreshes every skill button and the point total, and writes each added
/// point into the saved player.
/// </summary>
public class SkillTreeManage : MonoBehaviour
{
    public void Refresh()
    {
        foreach (UISkillButtonScript button in GetComponentsInChildren<UISkillButtonScript>(true))
        {
            button.Manager = this;
            button.WillAddPoint(true);
        }
        UITotalSkillPoint.sRefresh();
    }

    /// <summary>
    /// A point was added on button: the tree goes into the saved player, and the other skills
    /// that the point unlocked are refreshed.
    /// </summary>
    public void AddPointIncreaseButton(UISkillButtonScript button)
    {
        SerializedPlayer player = GameWorld.GetInstance().GetSerializedPlayer();
        LocalPlayer.GetInstance().Write(ref player);
        Refresh();
    }
}
