/*
 * Logs play and purchase events and, on Android, passes them to Java methods on the current
 * activity. PlayLevel can add a second LEVEL_FIRST_PLAY event, depending on the global state.
 */
using UnityEngine;

public class UMeng {

    public const int PLAY_LEVEL = 0;
    public const int DOWNLOAD_MAP_CLICK = 1;
    public const int DOWNLOAD_MAP_SUCC = 2;
    public const int USE_COIN = 3;
    public const int USE_MITHIRL = 4;
    public const int GAME_FIRST_PLAY = 5;
    public const int LEVEL_FIRST_PLAY = 6;
    public const int PURCHASE_ITEM_CLICK = 7;
    public const int PURCHASE_ITEM_SUCC = 8;

    /// <summary>
    /// Always sends the given id first. Only PLAY_LEVEL asks GlobalState about levelIndex:
    /// PlayLevel(0, name, 3) sends id 0, then id 6 if FirstPlayLevel(3) returns true.
    /// </summary>
    public static void PlayLevel(int id, string levelname, int levelIndex)
    {
        _PlayLevel(id, levelname);
        if (id == PLAY_LEVEL)
        {
            GlobalState gs = GameApp.GetInstance().GetGlobalState();
            if (gs.FirstPlayLevel(levelIndex))
            {
                _PlayLevel(LEVEL_FIRST_PLAY, levelname);
            }
        }
    }

    public static void _PlayLevel(int id, string levelname)
    {
        Debug.Log("UMeng PlayLevel: id = " + id + ", levelname = " + levelname);
        if (CurrentActivity.IsAndroidPlatform())
        {
            CurrentActivity.getInstance().JavaObject.Call("PlayLevel", new object[] { id, levelname});
        }
    }

    public static void Consume(int id, string name, int price)
    {
        Debug.Log("UMeng Consume: id = " + id + ", name = " + name + ", price = " + price);
        // Off Android the event is only logged and never reaches the Java side.
        if (CurrentActivity.IsAndroidPlatform())
        {
            CurrentActivity.getInstance().JavaObject.Call("Consume", new object[] { id, name, price });
        }
    }
}
