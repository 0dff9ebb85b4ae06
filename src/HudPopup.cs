using UnityEngine;

/// <summary>
/// The player's death popup (continue / quit / restart buttons under the fail sprite).
/// </summary>
public class HudPopup : MonoBehaviour
{
    static HudPopup sInstance;

    public GameObject FailSprite;

    public static HudPopup GetInstance()
    {
        return sInstance;
    }

    void Awake()
    {
        sInstance = this;
    }

    public void FailSpriteShow()
    {
        gameObject.SetActive(true);
        FailSprite.SetActive(true);
    }

    public void HideFail()
    {
        FailSprite.SetActive(false);
        gameObject.SetActive(false);
    }
}
