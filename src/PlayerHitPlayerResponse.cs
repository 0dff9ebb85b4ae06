/*
 * Applies a server-reported hit. ReadData fills mHitMsg, and ProcessLogic finds the hitter and
 * victim and copies the message into a DamageProperty. It then branches on whether the local user
 * is the victim, the hitter or neither. A static CalculateForce formula sits alongside.
 */
using UnityEngine;

    public class PlayerHitPlayerResponse : Response
    {
            protected PlayerHitPlayerMsg mHitMsg = new PlayerHitPlayerMsg();

            public PlayerHitPlayerResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                mHitMsg.Read(buffer);
            }

            /// <summary>
            /// Equals distance * 4 / (1.5 * duration): distance 3 and duration 0.5 give 3 / 0.75 *
            /// 4 = 16.
            /// </summary>
            public static float CalculateForce(float distance, float duration)
            {
                return distance * (1.0f / (duration * 1.5f)) * 4.0f;
            }
            public override void ProcessLogic()
            {
                LocalPlayer localPlayer = LocalPlayer.GetInstance();
                // With no local player the hit is dropped.
                if (localPlayer == null)
                    return;

                GameUnit hitter = GameWorld.GetInstance().GetUnit(mHitMsg.hitter);
                // Only a missing victim stops processing; hitter is passed on as found, possibly
                // null.
                GameUnit victim = GameWorld.GetInstance().GetUnit(mHitMsg.victim);

                int localChannelId = Lobby.GetInstance().GetChannelID();
                if (victim != null)
                {
                    DamageProperty hitProperty = DamageProperty.ShareProperty();
                    hitProperty.skillType = (ESkillType)mHitMsg.skillType;
                    hitProperty.debuffs = mHitMsg.buffInfos.ToArray();
                    hitProperty.damage = mHitMsg.damage;
                    hitProperty.IsCritical = mHitMsg.isCritical;
                    hitProperty.hitpoint = Vector3.zero;
                    hitProperty.hitForce = Vector3.zero;

                    Vector3 hitForce = Vector3.zero;
                    // With hasMoved set, hitForce becomes the message point minus the victim's
                    // position: (5,0,2) against (3,0,2) gives (2,0,0).
                    if (mHitMsg.hasMoved)
                        hitForce = mHitMsg.hitForce - victim.GetPosition();

                    if (victim.GetUserID() == localChannelId)
                    { //victim is me
                        if (victim.InPlayingState())
                        {
                            victim.ReplicateOnHit(hitter, hitProperty, mHitMsg.hp, mHitMsg.nextStateId, false);
                        }

                        // Outside FFA, a moved local victim gets that offset as motion feedback.
                        // In FFA, the raw message hitForce is applied as a linearly decaying
                        // impact over the FFA hit-move duration, whether or not hasMoved is set.
                        if (!GameApp.GetInstance().GetGameMode().IsFFAMode())
                        {
                            if (mHitMsg.hasMoved)
                            {
                                victim.SetRemoteMotionFeedback(hitForce);
                            }
                        }
                        else
                        {
                            Vector3 refineDisplacement = mHitMsg.hitForce;
                            victim.AddImpact(EPushForceDecay.Linear, refineDisplacement, OnlineParameters.sInstance.m_FFAParameter.FFA_HitMoveDuration);
                        }

                    }
                    else if (mHitMsg.hitter.channelId == localChannelId)
                    {    
                        // When the local player is the hitter, the remote victim only has its HP
                        // and critical flag set, with no hit-state replay.
                        victim.UnderAttackSetHP(mHitMsg.hp, mHitMsg.isCritical);  //update remote victim hp
                    }
                    else
                    {
                        //someone hit someone on my game device
                        //just replicate
                        if (victim.InPlayingState())
                        {
                            victim.ReplicateOnHit(hitter, hitProperty, mHitMsg.hp, mHitMsg.nextStateId, false);
                        }
                    }
                }
            }
    }
