/*
 * Serves as the scene-wide access point to the warning and popup managers, registered as the
 * static instance in Awake. At startup it hides every direct child of the optional Share object.
 */
using UnityEngine;

public class UIMessageBox : MonoBehaviour 
{
    public PopWarningManage PopWarningManage;
    public PopupManage PopupManage;

    public GameObject Share;

    // singleton
    private static UIMessageBox sInstance = null;
    public static UIMessageBox GetInstance()
    {
        return sInstance;
    }

    void Awake()
    {
        sInstance = this;
        // Unity's bool conversion skips the loop when Share is unassigned or destroyed.
        if (Share)
        {
            for (int i = 0; i < Share.transform.childCount;i++)
            {
                Share.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
