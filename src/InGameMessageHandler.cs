/*
 * Handles message-box buttons for event id 9. OK closes the box and opens the Mithril purchase
 * through HUDManager. Any other button only closes the box, and other event ids are ignored.
 */
using UnityEngine;

class InGameMessageHandler : UIMsgListener
{
    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == 9)//BuyMithril
        {
            switch (buttonId)
            {
                case UIMsg.UIMsgButton.OK:
                    UIMsgBox.instance.CloseMessage();
                    HUDManager.GetInstance().BuyMithril();
                    break;
                default:
                    UIMsgBox.instance.CloseMessage();
                    break;
            }
        }
    }
}
