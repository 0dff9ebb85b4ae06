/*
 * Summon stone data and its pickup: Set takes the zombie type from the enemy's type, a team skill
 * from that zombie type, and an advanced colour skill only for IsParameterImproved enemies. The
 * pickup form fills the same fields for an Enemy and gives its stone to the player when collected.
 */
using UnityEngine;


public class ZombieSummonStone
{
    public ECreatureType mZombiesType;
    public ESkillType mPassiveSkill;
    public ESkillType mAdvancedPassiveSkill;
    /// <summary>
    /// Set leaves the star level untouched; the code creating the stone assigns it.
    /// </summary>
    public byte mStarsLevel;

   

    public void Set(Creature enemy)
    {
        this.mZombiesType = Creature.ConvertEnemy(enemy.CreatureType);
        this.mPassiveSkill = TeamSkill.sCreateTeamSkill(this.mZombiesType);
        if (enemy.IsParameterImproved)
        {
            this.mAdvancedPassiveSkill = TeamSkill.sCreateColorSkill();
        }
        else
        {
            this.mAdvancedPassiveSkill = ESkillType.TeamSkillNone;
        }
    }

  
}

public class LootSummonStone : LootScript {

    ZombieSummonStone mZombieSummonStone = new ZombieSummonStone();

    public void Set(Enemy enemy)
    {
        this.mZombieSummonStone.mZombiesType = Creature.ConvertEnemy(enemy.CreatureType);
        this.mZombieSummonStone.mPassiveSkill = TeamSkill.sCreateTeamSkill(this.mZombieSummonStone.mZombiesType);
        if (enemy.IsParameterImproved)
        {
            this.mZombieSummonStone.mAdvancedPassiveSkill = TeamSkill.sCreateColorSkill();
        }
        else
        {
            this.mZombieSummonStone.mAdvancedPassiveSkill = ESkillType.TeamSkillNone;
        }
    }

    protected override void  Do()
    {
        base.Do();
        // base.Do has already returned the object to the pool before the stone is passed to the
        // player.
        LocalPlayer.GetInstance().Pick(this.mZombieSummonStone);
    }

}
