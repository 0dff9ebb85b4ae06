/// <summary>
/// Stone giant's throw: the stone shows at StoneAppearTimeInState1, the mark follows the target at
/// MarkMoveSpeed for MarkMoveTime, then the stone (BulletInfo) flies to the mark.
/// </summary>
public class ThrowStoneSkill : RangeAttackSkill
{
    public float MarkMoveSpeed;
    public float MarkMoveTime;
    public float StoneAppearTimeInState1;

    public ThrowStoneSkill() : base()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        ThrowStoneSkillInfo stoneInfo = info as ThrowStoneSkillInfo;
        MarkMoveSpeed = stoneInfo.MarkMoveSpeed;
        MarkMoveTime = stoneInfo.MarkMoveTime;
        StoneAppearTimeInState1 = stoneInfo.StoneAppearTimeInState1;
    }
}
