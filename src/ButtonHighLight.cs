/*
 * Shows a highlight object while the button is held and lets callers switch the button between
 * enabled and disabled looks.
 */
using UnityEngine;

public class ButtonHighLight : MonoBehaviour 
{
    public GameObject mHighLight;
	public GameObject disableIcon;

	private bool bEnable = true;

	void Start()
	{
		bEnable = true;
    }

	void Update()
	{
	}

	/// <summary>
	/// Called with true on press and false on release, so the highlight follows the press. While
	/// disabled, the highlight is left unchanged.
	/// </summary>
	protected void OnPress(bool isPressed)
	{
		{
			if(bEnable)
			{
				if (mHighLight != null)
				{
					mHighLight.SetActive(isPressed);
				}
			}
		}
	}

	/// <summary>
	/// disableIcon must be assigned. UIButtonScale, if present, is turned off while disabled so the
	/// button no longer scales on press.
	/// </summary>
	public void SetEnable(bool bEnable)
	{
		this.bEnable = bEnable;
		if(bEnable == false)
		{
			disableIcon.SetActive(true);
			if(GetComponent<UIButtonScale>() != null)
			{
				GetComponent<UIButtonScale>().enabled = false;
			}
		}
		else
		{
			disableIcon.SetActive(false);
			if(GetComponent<UIButtonScale>() != null)
			{
				GetComponent<UIButtonScale>().enabled = true;
			}
		}
	}
}
