/*
 * A lingering skill that, only on the local unit, starts itself and damages every enemy within
 * CollisionRadius once, at Start. HealRatio comes from a DevilCurseSkillInfo.
 */
using UnityEngine;

public class DevilCurseSkill : StaySkill
{
	public float HealRatio;

	private GameObject vfx;
    // 恶魔诅咒
	public DevilCurseSkill()
	{	
	}
	
	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		DevilCurseSkillInfo i = (DevilCurseSkillInfo)info;
		HealRatio = i.HealRatio;
	}

	public override void Start(GameUnit gameunit)
	{
	    // On a non-local unit, Start returns without calling base.Start.
	    if (gameunit.IsLocal())
	    {
           
            base.Start(gameunit);

            System.Collections.Generic.List<GameUnit> list = gameunit.GetPotentialEnemiesByDistance(CollisionRadius);
            foreach (GameUnit gameUnit in list)
            {
                DamageProperty damage = mOwner.MakeDamageToEnemy(gameUnit, this);
                gameUnit.OnGeneralHit(mOwner, damage);
            }
	    }    
	}


}
