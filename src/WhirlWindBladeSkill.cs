/// <summary>
/// Spin skill: its Duration (from the data) is how long the assistant's second whirlwind state
/// spins.
/// </summary>
public class WhirlWindBladeSkill : ICharacterSkill
{
    public WhirlWindBladeSkill() : base()
    {
    }
}
