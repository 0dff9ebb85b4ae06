/*
 * An elite knight enemy with a sword collider and a shield collider. Init creates both colliders,
 * a melee attack, a shield bash and a whirlwind blade, then calls SetRandomSkill. DoAttack routes
 * the bash through the shield collider and the other two attacks through the sword. OnHitTarget
 * plays a blade sound or a shield sound to match.
 */
using UnityEngine;


/** 
 * @file 	Soldier.cs
 * @brief	精英敌人骑士类
 * @date 	2015/11/19
 * @version 1.0
 */

public class Soldier : Enemy
{
	// 武器碰撞体 - 剑
	public Collider mSwordCollider;
	
	// 武器碰撞体 - 盾
	public Collider mShieldCollider;
	
	//骑士类构造器
	public Soldier()
	{
		// 设置角色类型为骑士类
		mCreatureType = ECreatureType.SOLDIER_ENEMY;
		
		// 设置角色动作名称
		mAnimNames = new string[]{
		    "Base.Idle",            //Idle
		    "Base.Run",             //Run
		    "Base.Attack",          //Attack
		    "Base.BeHit",           //BeHit
		    "Base.Stun",            //Dizzy
		    "Base.Floating",        //Float
		    "Base.Dead",            //Dead
		    " ",                    //Reel
		    " ",                    //WeekReel
		    " ",                    //BeBlow
		    "Base.ShieldBash",      //BeThrow
		    "Base.WhirlWindBlade",  //GetUp
		    "Base.Lying",           //Lying
		    "Base.GetUp",           //StandUp
		    "Base.GetDown"          //GetDown
		};
	}
	
	//初始化骑士
	public override void Init()
	{
		// base.Init runs before the weapon colliders are looked up.
		base.Init ();
		// 初始化武器碰撞体
		mSwordCollider = InitWeaponCollider (BoneName.SoldierSword, true);
		mShieldCollider = InitWeaponCollider (BoneName.SoldierShield, true);
		
		// 初始化骑士普通攻击技能
		InitNormalSkill (ESkillType.CreatureMeleeAttack, MELEE_ATTACK_STATE);
		
		// 初始化骑士盾击技能
		InitSkill (ESkillType.ShieldBash, SHIELD_BASH_STATE);
		
		// 初始化骑士旋风斩技能
		InitSkill (ESkillType.WhirlWindBlade, WHIRLWIND_BLADE_STATE);
		
		// 设置初始角色的技能
		SetRandomSkill ();
	}	
	
	//骑士执行攻击响应
	public override void DoAttack(ESkillType skill)
	{
		// 检测普通攻击技能
		if (skill == ESkillType.CreatureMeleeAttack) {
			DoAttack (GetSkill (skill), mSwordCollider);
		} 
		// 检测盾击技能
		else if (skill == ESkillType.ShieldBash) {
			// Only the shield bash uses the shield collider.
			DoAttack (GetSkill (skill), mShieldCollider);
		} 
		// 检测旋风斩技能
		else if (skill == ESkillType.WhirlWindBlade) {
			DoAttack (GetSkill (skill), mSwordCollider);
		}
	}

	public override void OnHitTarget (GameUnit target,ESkillType skillType,HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureMeleeAttack ||skillType == ESkillType.WhirlWindBlade) {
			target.PlaySound (ESoundName.sound_hit_blade);
			return;
		}
		// Any other skill type plays no sound.
		if (skillType == ESkillType.ShieldBash) {
			target.PlaySound (ESoundName.sound_shield);
			return;
		}
	}
	
}
