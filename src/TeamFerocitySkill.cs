/// <summary>
/// The squad's normal attacks deal DamageIncreaseRate more damage.
/// </summary>
public class TeamFerocitySkill : TeamSkill
{
    public float DamageIncreaseRate;

    public TeamFerocitySkill(Assistant owner, float damageIncreaseRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamFerocitySkill;
        DamageIncreaseRate = damageIncreaseRate;
    }
}
