/// <summary>
/// Configures the infect skill's type, an attack reinforcement of 2 and a last used time of -9999.
/// </summary>
public class CharacterInfectSkill : ICharacterSkill
{
    public CharacterInfectSkill()
    {
        LastUsedTime = -9999.0f;
        SkillType = ESkillType.Infect;
        AttackReinforce = 2.0f;
    }
}
