/** 
 * @file 	Warrior.cs
 * @brief	敌人战士类
 * @date 	2015/11/19
 * @version 1.0
 */
 
public class Warrior : Enemy
{
	/// <summary>
	/// Type and animation names are set in Init, not here, right before base.Init uses them.
	/// </summary>
	public Warrior()
	{
	}
	
	//初始化战士
	public override void Init()
	{
		// 设置角色类型为战士
		mCreatureType = ECreatureType.WARRIOR_ENEMY;
		
		// 设置角色动作名称
		mAnimNames = new string[]{
		    "Base.Idle",            //Idle
		    "Base.run01",           //Run
		    "Base.attack01",        //Attack
		    "Base.BeHit"            //BeHit
		};
		
		// Only four animation slots are given, so states past BeHit have no clip name.
		base.Init();
	}
	
}
