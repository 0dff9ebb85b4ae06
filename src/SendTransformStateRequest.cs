/*
 * Builds request 102, a snapshot of where the local player and up to two assistants stand and
 * which state each is in. The constructor adds one entry per unit allowed to send its transform
 * and marks each such unit in a bit mask; GetBody writes the header, then the entries in the same
 * order, so the receiver can match entries to units by the set bits.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendTransformStateRequest: Request {
	protected int playerId;
	protected int timeStamp;
	protected byte bitMask; // bit 0 = player, bit 1 = assistant 1, bit 2 = assistant 2
	protected List<UnitTransformState> transformStates = new List<UnitTransformState>();

	public SendTransformStateRequest(Player player) {
		requestID = 102;

		bitMask = 0;
		if (player.CanSendTransform()) {
			bitMask |= 1;
			UnitTransformState state = new UnitTransformState();
			byte stateId = PlayerStateTable.GetStateId(player.mPlayerState);
			state.Init(player.GetTransform().position, player.GetTransform().eulerAngles, stateId);

			transformStates.Add(state);
		}

		for (int i = 0; i < 2; ++i) {
			Assistant assistant = player.GetAssistant(i);
            if (assistant != null && assistant.CanSendTransform()) {
				// Slot 0 sets the value 2 and slot 1 the value 4; if only the second assistant
				// sends, the mask is 4 and a single entry follows.
				bitMask |= (byte)(i == 0 ? 2 : 4);
				UnitTransformState state = new UnitTransformState();
				byte stateId = AssistantStateTable.GetStateId(assistant.mState);
				state.Init(assistant.GetTransform().position, assistant.GetTransform().eulerAngles, stateId);

				transformStates.Add(state);
			}
		}
		timeStamp = TimeManager.GetInstance().NetworkTime;
		playerId = player.GetUserID();
	}

	public override byte[] GetBody() {
		int size = 4 + 4 + 1 +      // playerId + timeStamp + bitMask = 9
			transformStates.Count * UnitTransformState.Size();
		
		BytesBuffer bb = new BytesBuffer(size);
        bb.AddInt(playerId);
		bb.AddInt(timeStamp);
		bb.AddByte(bitMask);
		foreach (UnitTransformState ts in transformStates) {
			bb.AddShort(ts.x);
			bb.AddShort(ts.y);
			bb.AddShort(ts.z);
			bb.AddShort(ts.angleY);
			bb.AddByte(ts.stateId);
		}

		return bb.GetBytes();
	}

}
