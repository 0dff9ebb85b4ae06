/*
 * Decodes an item-use message into protected fields: a player ID int, then an item ID byte and a
 * buff value byte.
 */
using UnityEngine;

    class PlayerUseItemResponse : Response
    {
            protected int playerID;
            protected byte itemID;
            protected byte buffValue;


            public PlayerUseItemResponse()
            {
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                playerID = buffer.ReadInt();
                itemID = buffer.ReadByte();
                buffValue = buffer.ReadByte();

            }

            public override void ProcessLogic()
            {
              
            }

    }
