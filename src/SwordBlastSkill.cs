using UnityEngine;

/// <summary>
/// Sword wave: Start puts the blast collider back at its rest position, then inside the attack
/// window it runs forward at Speed and hits what it touches.
/// </summary>
public class SwordBlastSkill : ICharacterSkill
{
    public Transform ColliderTransform;
    public Vector3 ColliderLocalPosition;
    public float Speed;

    private bool mIsBlasting;

    public SwordBlastSkill() : base()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        Speed = (info as SwordBlastSkillInfo).Speed;
    }

    public override void Start(GameUnit unit)
    {
        ColliderTransform.localPosition = ColliderLocalPosition;
        mIsBlasting = true;
        VFXManager.GetInstance().CreateObject("ZB_effect/fx013_dajianshi", unit.GetTransform(), Vector3.zero, unit.GetTransform().forward, 5, true);
    }

    public override void Update()
    {
        base.Update();
        if (mIsBlasting)
        {
            if (mOwner.ShouldDoCheck(AttackCheckRange))
            {
                ColliderTransform.Translate(0, 0, Time.deltaTime * Speed);
                mOwner.DoAttack(SkillType);
            }
            else
            {
                mIsBlasting = false;
            }
        }
    }
}
