using UnityEngine;

// Stand-in for the offer-wall plug-in's listener object (IAP/MithrilRewards). No offer wall runs
// here, so no reward arrives.
public class MithrilRewardsScript : MonoBehaviour
{
    public static bool InitUserData;
}
