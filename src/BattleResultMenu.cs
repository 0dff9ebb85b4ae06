/*
 * Fills the post-battle result panel once. Awake gathers up to four soldier slots under
 * m_SoldierGrid. Start writes the scene coin count and fills one slot per non-null player with
 * level and experience. It then hides the leftover slots and appends a notice for each assistant
 * that just reached the advanced level. Awake must run before Start because Start indexes
 * mSubItems.
 */
using UnityEngine;
using System.Collections.Generic;

class BattleResultMenu : MonoBehaviour
{
    public GameObject               m_CoinLabel;
    public GameObject               m_SoldierGrid;

    UILabel                         mCoinNumber;
    List<GameObject>                mSubItems;

    #region public
	// Use this for initialization
    void Awake()
    {
        mCoinNumber = UIUtil.FindComponent<UILabel>(m_CoinLabel);

        mSubItems = new List<GameObject>();
        // Slots are looked up by these child names; a missing child is skipped, so the list may
        // hold fewer than four entries.
        string[] subItemNames = { "Item0", "Item1", "Item2" , "Item3"};
        foreach (string itemName in subItemNames)
        {
            GameObject item = UIUtil.FindChild(m_SoldierGrid, itemName);
            if (null != item)
            {
                mSubItems.Add(item);
            }
        }
    }

    void Start()
    {
        if (GameWorld.GetInstance() != null)
        {
            SerializedPlayer data = GameWorld.GetInstance().GetSerializedPlayer();

            if (null != mCoinNumber)
            {
                mCoinNumber.text = "Coin Number: " + LocalPlayer.GetInstance().moneyInScene;
            }

            // index counts filled slots apart from i, so null players leave no gap: with three
            // players of which one is null, slots 0 and 1 are filled and slots 2 and 3 are hidden.
            int index = 0;

            int playerCount = GameWorld.GetInstance().GetPlayerCount();
            Debug.Log("Player Count " + playerCount);

            for (int i = 0; i < playerCount; ++i)
            {
                GameUnit player = GameWorld.GetInstance().GetPlayerAt(i);
                if (player != null)
                {
                    SetExperiecne(mSubItems[index], player.Level, (int)player.Experience);

                    index++;
                }
            }

            while (index < mSubItems.Count)
            {
                mSubItems[index++].SetActive(false);
            }

            UpdateAdvancedAssistant();
        }
    }
    void SetExperiecne(GameObject    go, int lv, int exp)
    {
                // The level label reads "Lv" followed by the level, e.g. "Lv3".
                GameObject levelBar = UIUtil.FindChild(go, "Bar/LeveNumLabel");
                if (null != levelBar)
                {
                    UILabel levelLabel = UIUtil.FindComponent<UILabel>(levelBar);
                    if (null != levelLabel)
                    {
                        levelLabel.text = "Lv" + lv;
                    }
                }

                levelBar = UIUtil.FindChild(go, "Bar/FilledSprite (blood_full1)");
                if (null != levelBar)
                {
                    UIFilledSprite level = UIUtil.FindComponent<UIFilledSprite>(levelBar);

                    if (level != null)
                    {
                        level.fillDirection = UIFilledSprite.FillDirection.Horizontal;
                        GameWorld gw = GameWorld.GetInstance();
                        // The fill is current experience over the amount needed for the next
                        // level, and the division is in floating point because expMax is a float:
                        // exp 50 at lv 2, with 200 needed for level 3, gives 0.25.
                        float expMax = gw.CreatureParam.GetExperienceInUpgrade(lv + 1);
                        float expPoint = exp / expMax;
                        level.fillAmount = expPoint;
                    }
                }
    }

    void UpdateAdvancedAssistant()
    {
        List<GameUnit> assistantPlayers = GameWorld.GetInstance().GetAssistantPlayers();
        foreach (var player in assistantPlayers)
        {
            Assistant assistant = player as Assistant;
            // Notices are appended to the coin label's text, so they follow the coin count written
            // earlier in Start.
            if (assistant.IsJustUpdated && null != mCoinNumber)
            {
                mCoinNumber.text += "  " + player.Name + " Is Updated to Advanced Level.";
            }
        }
    }
    #endregion
}
