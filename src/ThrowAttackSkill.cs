/// <summary>
/// Knight's thrown weapon: it flies forward at Speed for MoveTime, then comes back.
/// </summary>
public class ThrowAttackSkill : ICharacterSkill
{
    public float MoveTime;
    public float Speed;

    public ThrowAttackSkill() : base()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        KnightThrowSkillInfo throwInfo = info as KnightThrowSkillInfo;
        MoveTime = throwInfo.MoveTime;
        Speed = throwInfo.Speed;
    }
}
