/// <summary>
/// A unit heals the rate of the damage it deals.
/// </summary>
public class TeamVampirismSkill : TeamSkill
{
    private float mHealRate;

    public TeamVampirismSkill(Assistant owner, float healRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamVampirismSkill;
        mHealRate = healRate;
    }

    public void SuckBlood(PassiveSkillManager manager, float damage)
    {
        GameUnit unit = manager.GetOwner();
        unit.OnHeal(unit, damage * mHealRate, null);
    }
}
