/// <summary>
/// Skill attacks on the squad deal DamageDecreaseRate less damage.
/// </summary>
public class TeamHardSkinSkill : TeamSkill
{
    public float DamageDecreaseRate;

    public TeamHardSkinSkill(Assistant owner, float damageDecreaseRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamHardSkinSkill;
        DamageDecreaseRate = damageDecreaseRate;
    }
}
