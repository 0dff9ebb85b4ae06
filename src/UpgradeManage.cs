using UnityEngine;

/// <summary>
/// Upgrade panel of the highlighted companion on the upgrade page.
/// </summary>
public class UpgradeManage : MonoBehaviour
{
    public void Show()
    {
        if (RoleBase.HighRole != null)
        {
            NGUITools.SetActive(gameObject, true);
        }
    }
}
