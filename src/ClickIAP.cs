using UnityEngine;

public class ClickIAP : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


        /// <summary>
        /// Starts a mithril purchase through the HUD.
        /// </summary>
        void OnClick()
        {
        HUDManager.GetInstance().BuyMithril();
        }

}
