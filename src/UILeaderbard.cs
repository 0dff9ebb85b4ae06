/*
 * Shows a leaderboard panel. Display destroys the rows from the previous call, fills the player's
 * own rank panel, builds one row per entry under the grid, and then resets the enclosing draggable
 * panel. The back button calls EnterLobby on UITeam's static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILeaderbard : MonoBehaviour {
    public GameObject backButton;
    public GameObject grid;
    public GameObject rankItem;
    public GameObject mineRank;
    private List<GameObject> list = new List<GameObject>();
	// Use this for initialization
	void Start () {
        UIEventListener listener1 = UIEventListener.Get(backButton);
        listener1.onClick += OnClickBack;
	}
	
	// Update is called once per frame
	void Update () {
	}

    GameObject CreateRank(int i)
    {
        GameObject go = Instantiate(rankItem) as GameObject;
        Transform t = go.transform;
        t.parent = grid.transform;
        // Rows stack 60 units apart, starting at y=120: index 0 sits at 120, index 2 at 0 and
        // index 4 at -120.
        t.localPosition = new Vector3(0, i * -60 + 120);
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;


        go.layer = grid.layer;
        go.name = i + "item";

        go.SetActive(true);
        grid.SetActive(true);
        return go;
    }

    public void Display(int minId,RankInfo mineRankInfo, List<RankInfo> rankInfoList)
    {
        foreach (GameObject go in list)
        {
            GameObject.Destroy(go);
        }
        list.Clear();

        // When mineRankInfo is null, no rows are built, so the old rows are gone and the grid
        // stays empty.
        if (mineRankInfo != null)
        {
            UIRank uiRank = mineRank.GetComponent<UIRank>();
            uiRank.Set(mineRankInfo , minId);

            for (int i = 0; i < rankInfoList.Count; i++)
            {
                GameObject go = CreateRank(i);
                uiRank = go.GetComponent<UIRank>();
                // Shown rank numbers are one-based, so the first list entry is rank 1.
                uiRank.Set(rankInfoList[i], i + 1);
                list.Add(go);
            }
        }

        UIDraggablePanel draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(grid);
        draggablePanel.ResetPosition();
    }

    void OnClickBack(GameObject go)
    {
        UITeam.m_instance.EnterLobby();
    }
}
