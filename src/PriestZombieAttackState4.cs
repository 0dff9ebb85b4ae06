/// <summary>
/// Adds no behaviour beyond the CreatureState defaults.
/// </summary>
public class PriestZombieAttackState4 : CreatureState
{
    public PriestZombieAttackState4()
    {
    }
}
