/*
 * Holds a table of LevelRewardItem entries indexed by level. GetRewardItems returns
 * items[levelIndex] directly, so an out-of-range index throws.
 */
using UnityEngine;

public class LevelRewardParameter : MonoBehaviour {

    public static LevelRewardParameter sInstance;
    public LevelRewardItem [] items;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public LevelRewardItem GetRewardItems(int levelIndex)
    {
        return items[levelIndex];
    }
}
