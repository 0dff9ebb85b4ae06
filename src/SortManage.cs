/*
 * Switches the grid shown for a sort tab: it moves the "Hight" highlight child to the chosen
 * button, hides the previous grid and shows the new one. It then scrolls the drag panel back to
 * its origin.
 */
using UnityEngine;
using UnitySlide;
public class SortManage : MonoBehaviour
{
    #region member
    private GameObject MarkButton;
	private GameObject MarkGrid;
	public GameObject[] SortButton;
	public GameObject[] GoodGrid;

	public UIPanel DragePanel;
	#endregion

	#region API
	void Start()
    {
	}
	
	void Update()
    {
	}

    private void SetMarkButton(UIButtonX.ButtonInfo _Event)
    {
        // Before any tab has been chosen, the Warrior grid counts as current. A first selection of
        // the Warrior id therefore changes neither grid nor highlight.
        if(MarkGrid == null)
        {
            MarkGrid = GoodGrid[(int)RoleBase.Race.Warrior];
        }
        if(MarkGrid != GoodGrid[_Event.buttonId])
        {
            if(MarkButton != null)
            {
                MarkButton.transform.FindChild("Hight").gameObject.SetActive(false);
            }

            MarkButton = SortButton[_Event.buttonId];
            MarkButton.transform.FindChild("Hight").gameObject.SetActive(true);
            if (MarkGrid != null)
            {
                MarkGrid.SetActive(false);
            }

            MarkGrid = GoodGrid[_Event.buttonId];
            MarkGrid.SetActive(true);
        }

		// The panel offset and the clip range's x are zeroed on every call, even when the tab is
		// unchanged, while the other three clip values are kept.
		DragePanel.transform.localPosition = Vector3.zero;
		DragePanel.clipRange = new Vector4(0, DragePanel.clipRange.y, DragePanel.clipRange.z, DragePanel.clipRange.w);
    }
    #endregion
}
