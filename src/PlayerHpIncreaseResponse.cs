/*
 * Applies a server HP value to any game unit and shows floating HUD text for the change.
 */
using UnityEngine;

/// <summary>
/// 玩家生命值增加响应
/// </summary>
public class PlayerHpIncreaseResponse : Response {

    protected PlayerHpIncreaseMsg mHpIncreaseMsg;

    public PlayerHpIncreaseResponse() {
        this.mHpIncreaseMsg = new PlayerHpIncreaseMsg();
	}

	public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        mHpIncreaseMsg.Read(buffer);
	}

	public override void ProcessLogic() {
	    GameUnit gameUnit = GameWorld.GetInstance().GetUnit(mHpIncreaseMsg.unit);
	    if (gameUnit != null)
	    {
	        // HP is set to the message's absolute value; increaseHp only drives the text.
	        gameUnit.Hp = mHpIncreaseMsg.hp;

	        // Positive amounts show "+N" in green, and only on local units. Zero and negative
	        // amounts take the else branch on every unit and print the number as it is (for
	        // example -30 or 0), red for players and assistants and white otherwise.
	        if (mHpIncreaseMsg.increaseHp > 0)
	        {
	            if (gameUnit.IsLocal())
	            {
	                // 本地玩家
	                gameUnit.AddHUDText("+" + mHpIncreaseMsg.increaseHp, HUDManager.EScreen2DText.GREEN);
	            }
	        }
	        else
	        {
	            if (gameUnit.GameUnitType == EGameUnitType.ASSISTANT
	                || gameUnit.GameUnitType == EGameUnitType.PLAYER)
	            {
	                // 扣自己血
	                gameUnit.AddHUDText(mHpIncreaseMsg.increaseHp.ToString(), HUDManager.EScreen2DText.RED);
	            }
	            else
	            {
	                // 扣怪物血
                    gameUnit.AddHUDText(mHpIncreaseMsg.increaseHp.ToString(), HUDManager.EScreen2DText.WHITE);
	            }
	        }
	    }
	}	
}
