/*
 * Parses a message holding a buff byte and then a player ID into the two protected fields.
 */
using UnityEngine;

    class PlayerBuffResponse : Response
    {
            protected byte m_buff;
            protected int m_PlayerID;

            public PlayerBuffResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                // The byte comes before the int on the wire, so swapping these reads would
                // misalign the player ID.
                BytesBuffer buffer = new BytesBuffer(data);
                m_buff = buffer.ReadByte();
                m_PlayerID = buffer.ReadInt();
            }

            public override void ProcessLogic()
            {
                
            }

    }
