using UnityEngine;

/// <summary>
/// Where a card goes in a companion grid: GridManage orders cards by sort id, then by index.
/// </summary>
public class UIAssistantSortID : MonoBehaviour
{
    public AssistantSortID m_SortID = AssistantSortID.EmptySlot;
    public int m_Index;

    public static void SetSortID(GameObject item, AssistantSortID sortID, int index = 0)
    {
        UIAssistantSortID id = item.GetComponent<UIAssistantSortID>();
        if (id == null)
        {
            id = item.AddComponent<UIAssistantSortID>();
        }
        id.m_SortID = sortID;
        id.m_Index = index;
    }

    public static int Compare(UIAssistantSortID a, UIAssistantSortID b)
    {
        return a.m_SortID != b.m_SortID ? a.m_SortID.CompareTo(b.m_SortID) : a.m_Index.CompareTo(b.m_Index);
    }
}
