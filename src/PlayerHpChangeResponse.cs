/*
 * Sets a remote player's maximum and current HP from a message holding player ID, HP and max HP,
 * in that order.
 */
using UnityEngine;

    public class PlayerHpChangeResponse : Response
    {
            protected int playerId;
            protected int hp;
            protected int maxHp;

            public PlayerHpChangeResponse()
            {
                
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerId = buffer.ReadInt();
                hp = buffer.ReadInt();
                maxHp = buffer.ReadInt();
            }


            public override void ProcessLogic()
            {
                RemotePlayer player = GameWorld.GetInstance().GetRemotePlayerByUserID(playerId);
                if (player != null)
                {
                    // MaxHp is set first, so any rule in the Hp setter that depends on MaxHp sees
                    // the new maximum.
                    player.MaxHp = this.maxHp;
                    player.Hp = this.hp;
                }
                
            }

    }
