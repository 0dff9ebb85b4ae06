using UnityEngine;

/// <summary>
/// One skill of the local player's skill tree page: shows its points as stars, greys out while
/// locked, and opens the skill popup on click.
/// </summary>
public class UISkillButtonScript : MonoBehaviour
{
    public SkillTree.ECharacterSkillType m_SkillType;
    public UISkillLevelInfo LevelInfo;
    public GameObject LockMask;
    // Shown while a point can be added here.
    public GameObject AddMark;
    public SkillPopup Popup;

    [System.NonSerialized]
    public SkillTreeManage Manager;

    SkillTree Tree
    {
        get { return LocalPlayer.GetInstance().GetSkillTree(); }
    }

    void OnClick()
    {
        Popup.Show(Manager, this);
    }

    public bool CanUpgrade()
    {
        return Tree.CanAddPoint(m_SkillType);
    }

    public bool AddPoint()
    {
        if (!CanUpgrade())
        {
            return false;
        }
        Tree.AddPoint(m_SkillType, 1);
        return true;
    }

    /// <summary>
    /// Refreshes the stars and lock; the add mark shows when asked and a point can still be added.
    /// </summary>
    public void WillAddPoint(bool show)
    {
        LevelInfo.SetLevel(Tree.GetCurrentPoint((int)m_SkillType));
        NGUITools.SetActive(LockMask, !Tree.IsAvariable((int)m_SkillType));
        NGUITools.SetActive(AddMark, show && CanUpgrade());
    }
}
