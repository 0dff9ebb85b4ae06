/*
 * Decodes a first-aid message naming the acting player, the teammate and a state byte.
 */
using UnityEngine;

    public class PlayerFirstAidTeammateResponse : Response
    {
            protected int m_playerId;
            protected byte m_state;
            protected int m_teammateId;

            public PlayerFirstAidTeammateResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                m_playerId = buffer.ReadInt();
                // The teammate ID is read before the state byte, though the fields are declared
                // the other way round.
                m_teammateId = buffer.ReadInt();
                m_state = buffer.ReadByte();
            }

            public override void ProcessLogic()
            {
            }

    }
