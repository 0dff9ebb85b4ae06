/*
 * Counts up, one fixed cycle at a time, toward the next infect prop, up to the cap
 * InfectIntervalTime.InfectNum, and shows progress, a countdown and the current count. Init sets
 * the cycle length and catches up on the time that passed while the bar was disabled. OnDisable
 * records when that happened in a static field, so the value outlives this instance. Update then
 * calls Calculate each frame while the count is below the cap.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class InfectBarManage : MonoBehaviour
{
    float percentage;
    float timeCycle;
    float InfectInitTime;
    /// <summary>
    /// Seconds of Time.time when the bar was last disabled; it stays 0 until the first OnDisable,
    /// so the first Init adds the whole of Time.time.
    /// </summary>
    static float LeaveInfectBarTime;
    /// <summary>
    /// Time.time at which the current cycle started; Calculate measures elapsed time from it.
    /// </summary>
    public static float refreshTime;
    public float InfectUpgradeNeedTime = 0;

    public UIFilledSprite mFill;
    public UILabel timeRemaining;

    public UILabel mInfectNum;

    /// <summary>
    /// Set in Start, so GetInstance returns null until the first instance has started.
    /// </summary>
    static InfectBarManage ME = null;

    public static InfectBarManage GetInstance()
    {
        return ME;
    }

	void Start ()
    {
        ME = this;

        Init();
    }
	
	void Update () 
    {
        if (GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps < CreatureParameter.GetInstance().InfectIntervalTime.InfectNum)
        {
            Calculate();
        }
        else
        {
            timeRemaining.text = "Max";
        }
	}

    void Calculate()
    {
        // Acts on the percentage left from the previous frame, so a prop is granted one frame
        // after the bar fills, and the new cycle then starts at 0.
        if (percentage >= 1)
        {
            refreshTime = Time.time;

            InfectUpgradeNeedTime = 0;
            GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps++;
            mInfectNum.text = ""+GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps;
        }
        else
        {
            InfectUpgradeNeedTime = Time.time - refreshTime;
        }

        // Divides by timeCycle, which Init must have set.
        percentage = InfectUpgradeNeedTime / timeCycle;
        mFill.fillAmount = percentage;

        TimeSpan tmpTimeSpan = TimeSpan.FromSeconds(timeCycle - InfectUpgradeNeedTime);

        // The parts are not zero-padded: 3 minutes 5 seconds left shows as 0:0:3:5.
        timeRemaining.text = "" + tmpTimeSpan.Days + ":" + tmpTimeSpan.Hours + ":" + tmpTimeSpan.Minutes + ":" + tmpTimeSpan.Seconds;        
    }

    void Init()
    {
        timeCycle = (float)new TimeSpan(CreatureParameter.GetInstance().InfectIntervalTime.Day, CreatureParameter.GetInstance().InfectIntervalTime.Hour, CreatureParameter.GetInstance().InfectIntervalTime.Min, CreatureParameter.GetInstance().InfectIntervalTime.Second).TotalSeconds;

        if (GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps < CreatureParameter.GetInstance().InfectIntervalTime.InfectNum)
        {
            // Adds the saved progress to the seconds spent away from the bar, measured from the
            // last OnDisable.
            InfectUpgradeNeedTime = GameWorld.GetInstance().WorldEconomic.InfectUpgradeNeedTime + Time.time - LeaveInfectBarTime;
            if (InfectUpgradeNeedTime >= timeCycle)
            {
                int tmpInt = 0;
                // Whole cycles that elapsed are granted at once, up to the maximum. For example, 4000 seconds with a
                // 1800-second cycle adds 2 props and leaves 400 seconds toward the next one.
                tmpInt = Math.Min((int)(InfectUpgradeNeedTime / timeCycle), CreatureParameter.GetInstance().InfectIntervalTime.InfectNum - GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps);
                GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps += tmpInt;
                InfectUpgradeNeedTime = InfectUpgradeNeedTime % timeCycle;
            }
        }
        else
        {
            InfectUpgradeNeedTime = 0;
        }        

        // Backdates the cycle start so that Calculate's Time.time - refreshTime resumes from the
        // carried-over progress.
        refreshTime = Time.time - InfectUpgradeNeedTime;

        percentage = InfectUpgradeNeedTime / timeCycle;
        mFill.fillAmount = percentage;
        mInfectNum.text = "" + GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps;
    }

    void OnDisable()
    {
        LeaveInfectBarTime = Time.time;
    }

    void AddInfectProps()
    {
        // Charges the configured coin and mithril cost, and grants a prop only if Decrease
        // succeeds.
        if (GameWorld.GetInstance().WorldEconomic.Decrease(CreatureParameter.GetInstance().InfectIntervalTime.InfectCost.Coin, CreatureParameter.GetInstance().InfectIntervalTime.InfectCost.Mithril, 0, true))
        {
            GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps++;
            mInfectNum.text = "" + GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps;

            GameWorld.GetInstance().AddMithril(-1);
        }
    }
}
