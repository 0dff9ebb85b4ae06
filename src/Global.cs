using UnityEngine;

// Caps on the player's balances and stocks, and shared settings.
public class Global
{
    public const int MAX_CASH = 9999999;
    public const int MAX_MITHRIL = 999999;
    public const int MAX_ORE = 999999;
    public const int MAX_CONVERTION_POTION = 999;
    public const int MAX_ASSISTANT_NUM = 2;
    public static ThreadPriority Priority = ThreadPriority.Low;
}
