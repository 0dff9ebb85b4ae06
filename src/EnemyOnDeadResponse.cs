/*
 * Reads one int unique ID from the payload for an enemy-death message; ProcessLogic takes no
 * action on it.
 */
using UnityEngine;

    class EnemyOnDeadResponse : Response
    {
        protected int mUniqueID;
        public EnemyOnDeadResponse() { }

        public override void ReadData(byte[] data)
        {
            BytesBuffer bb = new BytesBuffer(data);
            mUniqueID = bb.ReadInt();
        }
        public override void ProcessLogic()
        {
		    
        }
    
    }
