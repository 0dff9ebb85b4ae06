/// <summary>
/// Plays idle. When fire is held it moves to help-attack handling, and when stick input exceeds
/// 0.01 it switches to movement. Equipment healing is applied every frame.
/// </summary>
public class PlayerIdleState : PlayerState
{
	public override void Start (Player player)
	{
		player.PlayAnim((int)EPlayerAnim.Idle);		
	}
	
	public override void Update (Player player)
	{
		if (player.InputController.inputInfo.fire)
		{
			// enter attack state
			UpdateStartHelpAttack(player); 
		}
		else if (player.InputController.inputInfo.moveDirection.magnitude > 0.01f)
		{
			// enter move state
			player.SetState(Player.MOVE_STATE);
		}
		
		player.mEquipments.EquipmentIncreaseHp(player);
	}
}
