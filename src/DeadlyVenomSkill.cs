/// <summary>
/// A skill that keeps the GunElement bullet settings taken from a DeadlyVenomSkillInfo in Init.
/// </summary>
public class DeadlyVenomSkill : ICharacterSkill
{
    public GunElement BulletInfo; 
    
    public DeadlyVenomSkill()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        DeadlyVenomSkillInfo dInfo = info as DeadlyVenomSkillInfo;
        this.BulletInfo = dInfo.BulletInfo;
        
    }
}
