/*
 * Decides whether a hit between player-type units should be reported, works out the damage and
 * knockback, and sends them as a PC_HitPlayer request. SendRequest first applies the hit locally
 * through the victim's OnHitNetwork, then builds the request. The constructor copies everything
 * into a PlayerHitPlayerMsg, and GetBody later serialises that message.
 */
using UnityEngine;
using System;

/// <summary>
/// 玩家造成伤害(PVP)
/// </summary>
public class PlayerHitPlayerRequest : Request
{
	protected PlayerHitPlayerMsg mHitMsg;
	
	public PlayerHitPlayerRequest(GameUnit hitter, GameUnit victim, short damage, byte nextStateId, bool isMoved, Vector3 newPosition, DamageProperty dp)
	{
		requestID = (short)ENetworkCommand.PC_HitPlayer;
		
		mHitMsg = new PlayerHitPlayerMsg();
		
		// A null hitter is sent as a default NetworkID, but the victim must not be null because
		// its NetworkID is read directly.
		if (hitter != null)
		{
            mHitMsg.hitter = hitter.GetNetworkID();
        }
		else
		{
            mHitMsg.hitter = new NetworkID();
        }

        mHitMsg.victim = victim.GetNetworkID();
		mHitMsg.damage = damage;
		mHitMsg.hasMoved = isMoved;
		// The hitForce slot carries whatever SendRequest passes: the scaled force in FFA mode,
		// otherwise the victim's knockback end position.
		mHitMsg.hitForce = newPosition;
		mHitMsg.isCritical = dp.IsCritical;
		if(dp.debuffs != null && dp.debuffs.Length > 0)
		{
			foreach(BuffInfo info in dp.debuffs)
			{
				BuffInfo binfo = new BuffInfo();
				binfo.BuffType = info.BuffType;
				binfo.Parameter1 = info.Parameter1;
				binfo.Parameter2 = info.Parameter2;
				binfo.Parameter3 = info.Parameter3;
				mHitMsg.buffInfos.Add(binfo);
			}
		}
		mHitMsg.skillType = (byte) dp.skillType;
		mHitMsg.nextStateId = nextStateId;
		
	}
	
	public override byte[] GetBody()
	{
		BytesBuffer buf = new BytesBuffer(mHitMsg.GetSize());
		
		mHitMsg.Write (buf);
		return buf.GetBytes();
	}
	
	public static void SendRequest(GameUnit hitter, GameUnit victim, DamageProperty dp)
	{
		// Stops when there is no victim, or when a hitter that is not local made the hit, unless
		// the damage is poison.
		if (victim == null || (hitter != null && !hitter.IsLocal() && dp.skillType != ESkillType.Poison))
		{
			return;
		}

        // Check Hit Type
        bool hitterBePlayerType = true;
        bool victimBePlayerType = false;
        // A null hitter counts as player type, so such hits are still reported.
        if (hitter != null)
        {
            hitterBePlayerType = (hitter.GameUnitType == EGameUnitType.PLAYER 
                || hitter.GameUnitType == EGameUnitType.ASSISTANT || hitter.GameUnitType == EGameUnitType.BOMB);
        }
        victimBePlayerType = (victim.GameUnitType == EGameUnitType.PLAYER 
            || victim.GameUnitType == EGameUnitType.ASSISTANT);

        if (hitterBePlayerType && victimBePlayerType)
        {
            int decreaseHp = victim.CalculateDecreaseHP(hitter, dp);

            if (GameApp.GetInstance().GetGameMode().IsFFAMode())
            {
                float value = OnlineParameters.sInstance.m_FFAParameter.FFA_DamagePercent;
                decreaseHp = (int)((float)decreaseHp * value);
                // Keeps a small hit from vanishing after scaling: 3 damage at 0.2 gives 0.6, which
                // truncates to 0 and is then raised to 1.
                if (decreaseHp == 0)
                {
                    decreaseHp = 1;
                }
            }

            if (decreaseHp > 0)
            {
                Vector3 hitForce;
                bool isMoved = false;
                byte nextStateId;
                if (GameApp.GetInstance().GetGameMode().IsFFAMode())
                {
                    hitForce = dp.hitForce * OnlineParameters.sInstance.m_FFAParameter.FFA_HitSpeed;
                    // The force is zeroed before the local hit so the victim is not pushed here;
                    // only the scaled copy is sent, and isMoved stays false.
                    dp.hitForce = Vector3.zero;
                    nextStateId = victim.OnHitNetwork(hitter, dp, decreaseHp);
                    isMoved = false;
                }
                else
                {
                    nextStateId = victim.OnHitNetwork(hitter, dp, decreaseHp);
                    float startTime = 0;
                    hitForce = victim.EndHitPosition(ref startTime);
                    // The knockback counts as movement only if its end point lies more than 0.1
                    // units from the current position.
                    isMoved = (Vector3.Distance(hitForce, victim.GetPosition()) > 0.1f);

                    RemotePlayer victimPlayer = GameWorld.GetInstance().GetRemotePlayerByUserID(victim.GetUserID());

                    if (victimPlayer != null && isMoved)
                    {
                        int clientPredictPing = TimeManager.GetInstance().AveragePing + victimPlayer.Ping;
                        int remoteTime = (int)(startTime * 1000);
                        int dt1 = (int)(Time.deltaTime * 5);

                        // Runs when the knockback's start time in milliseconds plus the wait
                        // interval is shorter than the combined latency and interpolation delay.
                        if (remoteTime + TimeManager.GetInstance().WaitInterval < clientPredictPing + dt1 + TimeManager.GetInstance().InterplolationBackTime)
                        {
                            int maxClampPing = OnlineParameters.sInstance.m_NetworkLatency.m_MaxClampPing;
                            int minClampPing = OnlineParameters.sInstance.m_NetworkLatency.m_MinClampPing;

                            if (clientPredictPing >= maxClampPing)
                            {
                                // At or above the max clamp ping, the knockback is dropped
                                // entirely.
                                isMoved = false;
                                victim.ScaleImpact(0);
                            }
                            else if (clientPredictPing > minClampPing)
                            {
                                // The scale falls linearly from 1 at the min clamp ping to 0 at
                                // the max and is then multiplied by 0.7. With min 100, max 300 and
                                // ping 200, 1 - 100/200 = 0.5, giving 0.35. At or below the min
                                // ping nothing changes.
                                float normalizeScale = 1.0f - (float)(clientPredictPing - minClampPing) / (float)(maxClampPing - minClampPing);
                                victim.ScaleImpact(normalizeScale * 0.7f);
                                startTime = 0;
                                // The end position is recomputed after scaling, so the sent
                                // position and isMoved match the reduced impact.
                                hitForce = victim.EndHitPosition(ref startTime);
                                isMoved = (Vector3.Distance(hitForce, victim.GetPosition()) > 0.1f);
                            }
                        }
                    }
                }

                PlayerHitPlayerRequest req = new PlayerHitPlayerRequest(hitter, victim, (short)decreaseHp, nextStateId, isMoved, hitForce, dp);
                GameApp.GetInstance().GetNetworkManager().SendRequest(req);
            }
        }
	}
}
