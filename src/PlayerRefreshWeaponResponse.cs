/*
 * Reads a player ID from the start of a weapon-refresh message into mPlayerID; any bytes after it
 * are left unread.
 */
using UnityEngine;

    class PlayerRefreshWeaponResponse : Response
    {
            protected int mPlayerID;
            private WeaponInfo[] mWeaponInfoList;
            private byte mCurrentWeaponIndex;

            public PlayerRefreshWeaponResponse()
            {
                
            }

            public override void ReadData (byte[] data)
            {
                BytesBuffer buffer = new BytesBuffer(data);
                mPlayerID = buffer.ReadInt();

            }

            public override void ProcessLogic()
            {
                
            }
    }
