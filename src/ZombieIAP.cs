/*
 * Shows or hides its object and mirrors that in the static IsShowing flag, readable without a
 * reference.
 */
using UnityEngine;

public class ZombieIAP : MonoBehaviour
{
	public static bool	IsShowing = false;

	void Start()
	{
	}
	void Update()
	{
	}

    public void Show()
    {
		IsShowing = true;
		this.gameObject.SetActive(true);
    }

	public void Hide()
	{
        this.gameObject.SetActive(false);
		IsShowing = false;
	}
}
