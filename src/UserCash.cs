/*
 * Copies the world's coin total into a label each frame, after Update.
 */
using UnityEngine;

public class UserCash : MonoBehaviour {
    public UILabel m_Cash;

    void LateUpdate()
    {
        Economic economic = GameWorld.GetInstance().WorldEconomic;
        m_Cash.text = string.Empty + economic.TotalCoin;
    }
}
