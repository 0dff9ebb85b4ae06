/*
 * Decodes a weapon-change message into a player ID read as an int and a bag index read as a single
 * byte.
 */
using UnityEngine;

    class PlayerChangeWeaponResponse : Response
    {
            protected int playerID;
            protected byte bagIndex;
            

            public PlayerChangeWeaponResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerID = buffer.ReadInt();
                // The byte read must follow the int read to match the message layout.
                bagIndex = buffer.ReadByte();

            }

            public override void ProcessLogic()
            {
               
            }

    }
