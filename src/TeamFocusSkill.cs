/// <summary>
/// The squad's skill attacks (and skill heals) are DamageIncreaseRate stronger.
/// </summary>
public class TeamFocusSkill : TeamSkill
{
    public float DamageIncreaseRate;

    public TeamFocusSkill(Assistant owner, float damageIncreaseRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamFocusSkill;
        DamageIncreaseRate = damageIncreaseRate;
    }
}
