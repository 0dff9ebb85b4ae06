/*
 * Hides or shows DisappearObjectList depending on the direction in which the player crosses two
 * trigger volumes. Each child trigger reports enter and exit here. Crossing from the out trigger
 * into the in trigger hides the objects; the reverse shows them again. mState remembers the last
 * event so that backing out of a crossing undoes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class OneWayAppearDisappear : MonoBehaviour
{
    /// <summary>
    /// NONE is only the state before any event has run.
    /// </summary>
    private enum EOneWayTriggerState
    {
        NONE, TOUCHIN, TOUCHOUT
    };

    public OneWayAppearDisappearApart inTrigger;
    public OneWayAppearDisappearApart outTrigger;
    public List<GameObject> DisappearObjectList;
    private EOneWayTriggerState mState;
	// Use this for initialization
	void Start () {
        mState = EOneWayTriggerState.NONE;
    }

    /// <summary>
    /// An event fires only when the player enters one trigger while still touching the other, which
    /// gives the crossing its direction.
    /// </summary>
    public void Enter(OneWayAppearDisappearApart apart)
    {
        if (apart == inTrigger && outTrigger.isTouched())
        {
            RunInEvent();
        }
        else if (apart == outTrigger && inTrigger.isTouched())
        {
            RunOutEvent();
        }
    }

    /// <summary>
    /// This handles a reversed crossing. For example, after an out event (state TOUCHOUT), if the
    /// player leaves the in trigger without touching the out trigger, the objects are hidden again.
    /// </summary>
    public void Exit(OneWayAppearDisappearApart apart)
    {
        if (apart == inTrigger && !outTrigger.isTouched() && mState == EOneWayTriggerState.TOUCHOUT)
        {
            RunInEvent();
        }
        else if (apart == outTrigger && !inTrigger.isTouched() && mState == EOneWayTriggerState.TOUCHIN)
        {
            RunOutEvent();
        }
    }

    private void RunInEvent()
    {
        mState = EOneWayTriggerState.TOUCHIN;
        foreach(GameObject tmp in DisappearObjectList)
        {
            tmp.SetActive(false);
        }
    }

    private void RunOutEvent()
    {
        mState = EOneWayTriggerState.TOUCHOUT;
        foreach (GameObject tmp in DisappearObjectList)
        {
            tmp.SetActive(true);
        }
    }
}
