/*
 * Shows a reward slot's day and claim status by turning five child objects on or off. SetState
 * does all the work, and each branch sets all five, so nothing from an earlier state stays
 * visible.
 */
using UnityEngine;

public class UIRewardItem : MonoBehaviour 
{
    public GameObject yesterDay;
    public GameObject today;
    public GameObject tomorrow;
    public GameObject retriveNow;
    public GameObject alreadyRetrived;
    public UILabel mithirl;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// Any state other than the three checked below falls through to the tomorrow look.
    /// </summary>
    public void SetState(ERewardState state)
    {
        if (state == ERewardState.AlreadyRetrived_Yesterday)
        {
            yesterDay.SetActive(true);
            today.SetActive(false);
            tomorrow.SetActive(false);
            retriveNow.SetActive(false);
            alreadyRetrived.SetActive(false);
        }
        else if (state == ERewardState.WaitingRetrive_Today)
        {
            yesterDay.SetActive(false);
            today.SetActive(true);
            tomorrow.SetActive(false);
            // Only the waiting-today state shows the claim-now button.
            retriveNow.SetActive(true);
            alreadyRetrived.SetActive(false);
        }
        else if (state == ERewardState.AlreadyRetrived_Today)
        {
            // A reward already claimed today reuses the yesterday marker and adds the claimed
            // badge.
            yesterDay.SetActive(true);
            today.SetActive(false);
            tomorrow.SetActive(false);
            retriveNow.SetActive(false);
            alreadyRetrived.SetActive(true);
        }
        else
        {
            yesterDay.SetActive(false);
            today.SetActive(false);
            tomorrow.SetActive(true);
            retriveNow.SetActive(false);
            alreadyRetrived.SetActive(false);
        }
    }
}
