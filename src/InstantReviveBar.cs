/*
 * Shows the countdown until a dead assistant can fight again, with the death backdrop, and offers
 * an immediate paid revive. BackDieState shows the bar and runs Init, which binds the assistant's
 * serialized role; until then Calculate does nothing. Once the countdown expires, or a revive is
 * paid for, the assistant is marked ready and its prefab is refreshed.
 */
using UnityEngine;
using System;

public class InstantReviveBar : MonoBehaviour 
{
    public UILabel timeRemaining;
    public RoleBase m_RoleBase;
    public GameObject DieBack;
    SerializedRole serializedAsistant;
    int cost = 0;
    AssistantReviveCost mAssistantReviveCost;
    TimeSpan intervalFromDie;

    void Start()
    {   
    }

    void Update()
    {
        Calculate();
    }

    void Calculate()
    {
        if (null != serializedAsistant&& !serializedAsistant.isReadyToFight)
        {

            // The wait lasts LevelAddTime × level minutes from the death time. For example, with
            // level 3 and a rate of 10, the wait is 30 minutes; if 12 have passed, 18 remain.
            intervalFromDie = TimeSpan.FromMinutes(mAssistantReviveCost.LevelAddTime * serializedAsistant.mLevel) - (DateTime.Now - serializedAsistant.mReviveTimeMange.deathTime);

            if (intervalFromDie.TotalSeconds < 0)
            {
                serializedAsistant.isReadyToFight = true;

                m_RoleBase.RefreshPrefab();
                if ((bool)DieBack)
                {
                    DieBack.SetActive(false);
                }
				
            }
            else
            {
                if ((bool)DieBack && !DieBack.activeSelf)
                {
                    DieBack.SetActive(true);
                }

                // Hours is only the hour component, so any whole days fall outside both formats.
                if (intervalFromDie.Hours>0)
                {
                    timeRemaining.text = new DateTime(intervalFromDie.Ticks).ToString("HH:mm:ss");
                }
                else
                {
                    timeRemaining.text = new DateTime(intervalFromDie.Ticks).ToString("mm:ss");
                }

            }
        }
    }

    void Init()
    {
        mAssistantReviveCost = CreatureParameter.GetInstance().MoneySet.assistantReviveCost;

        serializedAsistant = m_RoleBase.mRole;

        Calculate();
    }

    public void ReviveAssistant()
    {
        if (Economic.GetInstance().Decrease(cost, 0, 0, true))
        {
            serializedAsistant.isReadyToFight = true;

            DieBack.SetActive(false);

            m_RoleBase.RefreshPrefab();

            SaveManager.GetInstance().SaveGame();


            Achievement.GetInstance().AddAchievementScore(EAchievermentType.UNDEAD, true);
        }
    }

    /// <summary>
    /// Uses intervalFromDie from the last Calculate, so the price follows the countdown of the last
    /// frame.
    /// </summary>
    void TryReviveAssistant()
    {
        // The whole remaining time in minutes is priced, and the cost is at least 1. For
        // example, 4 minutes at a rate of 2 gives (4+1)×2 = 10.
        cost = (int)(((int)intervalFromDie.TotalMinutes + 1) * mAssistantReviveCost.TimeToMithrilRate);
        if(cost<1)
        {
            cost = 1;
        }
        UIMessageBox.GetInstance().PopWarningManage.Show("", "DEATHMENU_DETAIL",cost.ToString(), ReviveAssistant);
    }

    public void TryUpgradeBeforeReviveAssistant()
    {
        // Same pricing as TryReviveAssistant; only the message key differs.
        cost = (int)(((int)intervalFromDie.TotalMinutes + 1) * mAssistantReviveCost.TimeToMithrilRate);
        if (cost < 1)
        {
            cost = 1;
        }
        UIMessageBox.GetInstance().PopWarningManage.Show("", "MESSAGE_DEADUPGRADE", cost.ToString(), ReviveAssistant);
    }

    public void BackLiveState()
    {
        if ((bool)DieBack)
        {
            DieBack.SetActive(false);
        }
        gameObject.SetActive(false);
    }

    public void BackDieState()
    {
        gameObject.SetActive(true);

        if ((bool)DieBack)
        {
            DieBack.SetActive(true);
        }

        Init();
    }
}
