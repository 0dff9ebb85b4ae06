/// <summary>
/// Rain of arrows skill state with no behaviour of its own beyond CreatureSkillAttackState.
/// </summary>
public class RainOfArrowsState : CreatureSkillAttackState
{
    public RainOfArrowsState()
    {

    }


}
