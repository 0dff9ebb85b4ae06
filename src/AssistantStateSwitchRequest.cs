/// <summary>
/// Layout as AssistantStateSwitchResponse reads it: the assistant's NetworkID, the state id, the
/// target's NetworkID, then the size and bytes of the state's extra info (a look position).
/// </summary>
public class AssistantStateSwitchRequest : Request
{
	protected NetworkID mAssistantId;
	protected byte mStateId;
	protected NetworkID mTargetId;
	protected byte[] mStateInfo;

	public AssistantStateSwitchRequest(Assistant assistant, CreatureState state)
	{
		requestID = (short)ENetworkCommand.PC_AssistantStateSwitch;
		mAssistantId = assistant.GetNetworkID();
		mStateId = AssistantStateTable.GetStateId(state);
		mTargetId = assistant.Target != null ? assistant.Target.GetNetworkID() : new NetworkID();
		BytesBuffer info = state.GetStateInfo(assistant);
		mStateInfo = info != null ? info.GetBytes() : new byte[0];
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(12 + mStateInfo.Length);
		mAssistantId.Write(bb);
		bb.AddByte(mStateId);
		mTargetId.Write(bb);
		bb.AddByte((byte)mStateInfo.Length);
		bb.AddBytes(mStateInfo);
		return bb.GetBytes();
	}
}
