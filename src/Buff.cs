/*
 * A timed status effect on a game unit. Start records owner and caster, derives a duration from
 * the info's first parameter (scaled by resistance, game mode and a passive skill), sets the timer
 * and marks the buff active. Update must be called repeatedly, and it calls End once the timer is
 * ready. Type must be set before Start, because the debuff and mode rules read it.
 */
using UnityEngine;
using System;

public class Buff
{
    public bool Active;
    public EBuffType Type;
    protected GameUnit mOwner;
    protected GameUnit mCaster;
    protected Timer mTimer = new Timer();
    public BuffInfo mBuffInfo = new BuffInfo();

    public Buff()
	{

	}

    public float GetTimeLeft() 
    {
       return  mTimer.GetTimeNeededToNextReady();
    }


    public virtual void   Start(BuffInfo info, GameUnit owner, GameUnit caster)
    {
        mOwner = owner;
        mCaster  = caster;

        // The duration starts at Parameter1. For example, 4 with a resistance multiplier of 0.5
        // becomes 2 before the mode rules run.
        float effectDuration = info.Parameter1;

        if (isDebuff())
        {
            effectDuration *= owner.mBuffController.GetResistance(Type);
        }

        GameMode gameMode = GameApp.GetInstance().GetGameMode();

        if (gameMode.IsCatchFlagMode())
        {
            if (owner.GameUnitType == EGameUnitType.PLAYER)
            {
                if (caster == null || caster.GameUnitType != EGameUnitType.BOMB)
                {
                	Player playerOwner = owner as Player;
                	if (playerOwner.IsFlagMode())
                	{
                		// On a flag-mode player not hit by a bomb, these four control effects get
                		// a fixed duration, which discards the resistance scaling above.
                		if (Type == EBuffType.Stun || Type == EBuffType.Halt || Type == EBuffType.Frozen || Type == EBuffType.SlowMove)
                		{
                			effectDuration = CreatureParameter.GetInstance().MultiPlayerSpecialEffectDuration;
                		}
                	}
                }
                
            }
        
        }else if (GameApp.GetInstance().GetGameMode().IsFFAMode())
        {
            // In FFA mode the same four types are scaled rather than replaced.
            if (Type == EBuffType.Stun || Type == EBuffType.Halt || Type == EBuffType.Frozen || Type == EBuffType.SlowMove)
            {
                effectDuration *= OnlineParameters.sInstance.m_FFAParameter.FFA_LifePercent;
            }
        }

        if (isDebuff() && mOwner.mPassiveSkillManager!=null && mOwner.mPassiveSkillManager.IsExist(ESkillType.TeamResistenceSkill))
        {
            effectDuration *= mOwner.mPassiveSkillManager.DebuffTimeRate;
        }


        mTimer.SetTimer(effectDuration, false);
        Active = true;

        mBuffInfo.CopyFrom(info);
    }

    public virtual void   End()
    {
        Active = false;
    }

    public virtual void   Update()
    {
        // The base End clears Active, so later updates skip End.
        if (Active && mTimer.Ready())
            End();
    }

    /// <summary>
    /// Only these six types take resistance and passive-skill scaling in Start.
    /// </summary>
    public bool isDebuff()
    {
        if (Type == EBuffType.Stun ||
            Type == EBuffType.Poision ||
            Type == EBuffType.ReduceDefense ||
            Type == EBuffType.Halt ||
            Type == EBuffType.SlowMove ||
            Type == EBuffType.Frozen)
        {
            return true;
        }

        return false;
    }

}
