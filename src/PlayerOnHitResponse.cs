/*
 * Decodes a hit message of four ints into fields, in order: player ID, HP, shield and extra
 * shield.
 */
using UnityEngine;

    class PlayerOnHitResponse : Response
    {
            //params
            protected int playerID;
            protected int m_hp;
            protected int m_shield;
            protected int m_extrashield;

            public PlayerOnHitResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerID = buffer.ReadInt();
                m_hp = buffer.ReadInt();
                m_shield = buffer.ReadInt();
                m_extrashield = buffer.ReadInt();
            }

            public override void ProcessLogic()
            {
            }

    }
