/*
 * Applies a server message that switches a remote player's assistant to a new state and target.
 * ReadData parses a 12-byte header into fields and keeps the buffer, so ProcessLogic can hand the
 * rest of the payload to the state to read extra state info before the switch.
 */
using UnityEngine;

public class AssistantStateSwitchResponse : Response
{
	public int channelID;
	public byte assistantId;
	public byte stateId;
	public int TargetChannelID;
	public byte TargetAssistID;
	public byte StateInfoSize;
	public BytesBuffer bb;
	public AssistantStateSwitchResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		// The buffer is kept in a field, not a local, because ProcessLogic reads the trailing
		// state info from the same read position.
		bb = new BytesBuffer(data);
		channelID = bb.ReadInt();
		assistantId = bb.ReadByte();
		stateId = bb.ReadByte();
		TargetChannelID = bb.ReadInt();
		TargetAssistID = bb.ReadByte();
		StateInfoSize = bb.ReadByte();
	}

	public override void ProcessLogic()
	{
		GameScene scene = GameApp.GetInstance().GetGameScene();
		if (scene == null)
			return;

		RemotePlayer remotePlayer = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(channelID);
		// Assistant ids on the wire are 1 or 2 and map to slots 0 and 1; any other id, like an
		// unknown player, drops the message.
		if (remotePlayer != null && assistantId >= 1 && assistantId <= 2)
        {
            Assistant assistant = remotePlayer.GetAssistant(assistantId - 1);

            if (assistant != null && assistant.InPlayingState())
            {
                CreatureState state = AssistantStateTable.GetState(stateId);

                if (state != null)
                {
                    GameUnit unit = GameWorld.GetInstance().GetUnit(new NetworkID(
                        TargetChannelID, TargetAssistID));
                    // The target is set first, so it is already in place when the state info is
                    // loaded and the switch happens; it is null when no unit has that network id.
                    assistant.Target = unit;

                    if (StateInfoSize > 0)
                    {
                        state.LoadStateInfo(assistant, bb);
                    }

                    assistant.SwitchState(state);
                }
            }
		}
        else
            Debug.Log("player is null");
    }
}
