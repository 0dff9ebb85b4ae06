/*
 * This is the second phase of the stone throw. It hides the marker and launches one parabolic
 * bullet from the DemolisherThrowStone skill at the TargetPosition left by the first phase,
 * keeping the bullet in creature.Bullet.
 */
using UnityEngine;

public class DemolisherThrowStoneState2 : CreatureState {
    public DemolisherThrowStoneState2()
    { 
    }
    override public void Start(Creature creature)
    {
		//目标地点已确定，隐藏标记
		creature.Mark.SetActive(false);
		DemolisherThrowStoneSkill demolisherThrowStoneSkill = creature.GetSkill(ESkillType.DemolisherThrowStone) as DemolisherThrowStoneSkill;
		BulletInfo bulletInfo = new BulletInfo();
		bulletInfo.gunElement = demolisherThrowStoneSkill.BulletInfo;
		bulletInfo.owner = creature;
		bulletInfo.skill = demolisherThrowStoneSkill;
		bulletInfo.useTargetPosition = true;
		bulletInfo.targetPosition =  creature.TargetPosition;
		bulletInfo.CheckCollisionType = EBulletCheckCollisionType.PLAYER_ENEMY;
		bulletInfo.ParabolaGravity = demolisherThrowStoneSkill.ParabolaGravity;
		creature.Bullet = GameScene.GetInstance().AddBullet(bulletInfo);
    }
}
