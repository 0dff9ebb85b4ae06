/*
 * Each frame, copies ComboManager's percent into the first UIFilledSprite found on this object or
 * its children.
 */
using UnityEngine;

public class UIComboScript : MonoBehaviour {

    private void  Update (){
        if(ComboManager.sGetInstance() != null)
        {
            ComboManager combo = ComboManager.sGetInstance();
		    gameObject.GetComponentInChildren<UIFilledSprite>().fillAmount = combo.GetPercent();
        }
	}
}
