/// <summary>
/// Configures the poison gas skill's type, a dispersion push direction, a cooldown of 2 and a last
/// used time of -9999.
/// </summary>
public class OnlinePoisonGasSkill : ICharacterSkill
{

    public OnlinePoisonGasSkill()
        : base()
    {
        LastUsedTime = -9999.0f;
        CoolDown = 2.0f;

        PushDirection = EPushDirection.Dispersion;

        SkillType = ESkillType.Online_PoisonGas;
    }
}
