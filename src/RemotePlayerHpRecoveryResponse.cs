/*
 * Decodes a player ID int followed by an HP value read as a short, so the value is limited to the
 * short range, unlike the int-based HP messages.
 */
using UnityEngine;

    class RemotePlayerHpRecoveryResponse : Response
    {
            protected int playerID;
            protected short m_hp;

            public RemotePlayerHpRecoveryResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerID = buffer.ReadInt();
                m_hp = buffer.ReadShort();
            }

            public override void ProcessLogic()
            {
                

            }

    }
