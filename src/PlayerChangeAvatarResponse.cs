/*
 * Decodes an avatar-change message whose body begins with the user ID, storing it in userId.
 */
using UnityEngine;

/// <summary>
/// 玩家改变头像响应
/// </summary>
public class PlayerChangeAvatarResponse : Response {

    // 用户ID
    private int userId;

	public PlayerChangeAvatarResponse() {
	}

	public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        // 读取用户ID
        userId = buffer.ReadInt();
	}

	public override void ProcessLogic() {
	}	
}
