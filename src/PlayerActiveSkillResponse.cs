/*
 * Reads a player ID from the message and, when it matches a remote player in the game world, calls
 * ActiveAfterSkill on that player.
 */
using UnityEngine;

public class PlayerActiveSkillResponse : Response {

        protected int playerID;

        public PlayerActiveSkillResponse()
        {
        }

        public override void ReadData (byte[] data)
        {
            BytesBuffer buffer = new BytesBuffer(data);
            playerID = buffer.ReadInt();
        }

        public override void ProcessLogic()
        {
            // An ID with no matching remote player is ignored.
            RemotePlayer player = GameWorld.GetInstance().GetRemotePlayerByUserID(playerID);
            if (player != null)
                player.ActiveAfterSkill();
        }

    }
