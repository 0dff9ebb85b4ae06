/*
 * Copies the world's mithril total into a label each frame, after all Update calls run.
 */
using UnityEngine;

public class UserMithril : MonoBehaviour {

    public UILabel m_Mithril;

    void LateUpdate()
    {
        Economic economic = GameWorld.GetInstance().WorldEconomic;
        m_Mithril.text = string.Empty + economic.TotalMithril;
    }
}
