/*
 * A plain skill that adds nothing to ICharacterSkill beyond its constructor.
 */
using UnityEngine;

public class NormalAttackSkill : ICharacterSkill
{
    public NormalAttackSkill() : base()
    {

    }
}
