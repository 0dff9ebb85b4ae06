/*
 * Decodes an HP-recovery message into a player ID, current HP and maximum HP, each read as an int
 * in that order.
 */
using UnityEngine;

    class PlayerHpRecoveryResponse : Response
    {
            protected int playerID;
            protected int m_hp;
            protected int m_MaxHp;


            public PlayerHpRecoveryResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerID = buffer.ReadInt();
                m_hp = buffer.ReadInt();
                m_MaxHp= buffer.ReadInt();
            }

            public override void ProcessLogic()
            {
               
            }

    }
