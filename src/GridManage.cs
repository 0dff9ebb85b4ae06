using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Companion grid of the team and upgrade pages: one card per fighting companion (when shown),
/// stored companion and free slot, ordered by sort id; companions captured in the last battle
/// can be taken into it.
/// </summary>
public class GridManage : MonoBehaviour
{
    static GridManage sInstance;

    public GameObject ItemPrefab;
    public float cellWidth = 120f;

    [System.NonSerialized]
    public bool StartHighlightFristAvatar;
    [System.NonSerialized]
    public bool showFightingAssistant;
    // Locks the free slots: no empty cards are shown.
    [System.NonSerialized]
    public bool AddSlotLock;

    // Indices of the captured companions already taken.
    List<int> mTakenRewards = new List<int>();

    public static GridManage GetInstance()
    {
        return sInstance;
    }

    void Awake()
    {
        sInstance = this;
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            GameObject old = transform.GetChild(i).gameObject;
            old.transform.parent = null;
            Destroy(old);
        }
        GameWorld world = GameWorld.GetInstance();
        if (showFightingAssistant)
        {
            for (int i = 0; i < 2; i++)
            {
                SerializedAssistant fighting = world.GetAssistantFighting(i);
                if (fighting != null && fighting.mType != 255)
                    AddCard(fighting, AssistantSortID.FightingAssistant, i);
            }
        }
        List<SerializedAssistant> repo = world.GetAssistantRepo();
        for (int i = 0; i < repo.Count; i++)
        {
            AddCard(repo[i], AssistantSortID.SpareAssistant, i);
        }
        if (!AddSlotLock)
        {
            for (int i = repo.Count; i < world.WorldEconomic.SlotsLimitNum; i++)
                AddCard(null, AssistantSortID.EmptySlot, i);
        }
        reposition();

        if (StartHighlightFristAvatar)
        {
            foreach (RoleBase card in GetComponentsInChildren<RoleBase>())
            {
                if (card.mRole != null)
                {
                    card.HighLightStep();
                    break;
                }
            }
        }
    }

    void AddCard(SerializedAssistant role, AssistantSortID sortID, int index)
    {
        GameObject item = NGUITools.AddChild(gameObject, ItemPrefab);
        item.SetActive(true);
        item.name = role != null ? "Item" : "ItemNull";
        item.GetComponent<RoleBase>().mRole = role;
        UIAssistantSortID.SetSortID(item, sortID, index);
    }

    /// <summary>
    /// Lays the shown cards out in one row in sort order.
    /// </summary>
    public void reposition()
    {
        List<UIAssistantSortID> cards = new List<UIAssistantSortID>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            UIAssistantSortID id = child.GetComponent<UIAssistantSortID>();
            if (id != null && child.gameObject.activeSelf)
                cards.Add(id);
        }
        cards.Sort(UIAssistantSortID.Compare);
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].transform.localPosition = new Vector3(i * cellWidth, 0f, 0f);
        }
    }

    /// <summary>
    /// Highlights again the card of the companion highlighted on the team page.
    /// </summary>
    public void HighlightFromTeam()
    {
        foreach (RoleBase card in GetComponentsInChildren<RoleBase>())
        {
            if (card.mRole != null && card.mRole == RoleBase.HighRole)
            {
                card.HighLightStep();
                return;
            }
        }
    }

    /// <summary>
    /// Takes a companion captured in the last battle (LocalPlayer's summon stone at index) into
    /// storage, once, if a slot is free.
    /// </summary>
    public void AddRewardZombie(int index)
    {
        GameWorld world = GameWorld.GetInstance();
        if (mTakenRewards.Contains(index))
        {
            return;
        }
        if (world.GetAssistantRepoCount() >= world.WorldEconomic.SlotsLimitNum)
        {
            UIMessageBox.GetInstance().PopWarningManage.ShowTip("SlotsFull");
            return;
        }
        SerializedAssistant reward = new SerializedAssistant();
        reward.Init(LocalPlayer.GetInstance().GetZombieSunmmonStones()[index]);
        world.AddAssistantRepo(reward);
        mTakenRewards.Add(index);
        Refresh();
    }
}
