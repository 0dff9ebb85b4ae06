/// <summary>
/// Slots of a zombie's mAnimNames table, which follows the ECreatureAnim numbering: Count is the
/// number of the common slots (IDLE to GETDOWN); healers and spear throwers have more.
/// </summary>
public enum EAnimNames
{
    Count = (int)ECreatureAnim.GETDOWN + 1,
    Heal = (int)ECreatureAnim.HEAL,
    RangeAttack = (int)ECreatureAnim.RANGE_ATTACK,
}
