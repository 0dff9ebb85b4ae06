/// <summary>
/// Normal attacks on the squad deal DamageDecreaseRate less damage.
/// </summary>
public class TeamIronBonesSkill : TeamSkill
{
    public float DamageDecreaseRate;

    public TeamIronBonesSkill(Assistant owner, float damageDecreaseRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamIronBonesSkill;
        DamageDecreaseRate = damageDecreaseRate;
    }
}
