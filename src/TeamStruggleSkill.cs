using UnityEngine;

/// <summary>
/// A unit that takes a deadly hit, once every CoolDown seconds, keeps 1 HP and cannot be hit for
/// the struggle time; inside the cooldown it dies.
/// </summary>
public class TeamStruggleSkill : TeamSkill
{
    public float CoolDown;
    /// <summary>
    /// Time of the last struggle; long ago at first, so the first deadly hit is survived.
    /// </summary>
    public float StartTime = -9999f;

    private float mStruggleTime;
    private bool mIsStruggling;

    public TeamStruggleSkill(Assistant owner, float coolDown, float struggleTime)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamStruggleSkill;
        CoolDown = coolDown;
        mStruggleTime = struggleTime;
    }

    public void StartStruggle(PassiveSkillManager manager)
    {
        GameUnit unit = manager.GetOwner();
        if (Time.time - StartTime >= CoolDown)
        {
            StartTime = Time.time;
            unit.ChangeHp(1 - unit.Hp);
            unit.IsInvincible = true;
            mIsStruggling = true;
        }
        else
        {
            unit.StartDead();
        }
    }

    public override void Update(PassiveSkillManager manager)
    {
        if (mIsStruggling && Time.time - StartTime > mStruggleTime)
        {
            Inactive(manager);
        }
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        if (mIsStruggling)
        {
            manager.GetOwner().IsInvincible = false;
            mIsStruggling = false;
        }
    }
}
