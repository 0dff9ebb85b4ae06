/// <summary>
/// Animator slots (the "AnimState" value, ECreatureAnim numbering) of the clips named A&lt;nn&gt;_&lt;name&gt;.
/// skill2 and skill3 are a class's two skill slots POWER and POWER2 (its mAnimNames 10 and 11),
/// skill4 to skill6 are THROW_ATTACK1 to 3 and skill7 to skill9 are RUSH_ATTACK1 to 3.
/// </summary>
public class ClipIndex
{
    public const int A00_idle = (int)ECreatureAnim.IDLE;
    public const int A21_move = (int)ECreatureAnim.MOVE;
    public const int A11_skill2 = (int)ECreatureAnim.POWER;
    public const int A12_skill3 = (int)ECreatureAnim.POWER2;
    public const int A13_skill4 = (int)ECreatureAnim.THROW_ATTACK1;
    public const int A14_skill5 = (int)ECreatureAnim.THROW_ATTACK2;
    public const int A15_skill6 = (int)ECreatureAnim.THROW_ATTACK3;
    public const int A16_skill7 = (int)ECreatureAnim.RUSH_ATTACK1;
    public const int A17_skill8 = (int)ECreatureAnim.RUSH_ATTACK2;
    public const int A18_skill9 = (int)ECreatureAnim.RUSH_ATTACK3;
}
