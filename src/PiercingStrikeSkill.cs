/*
 * A plain skill that adds nothing to ICharacterSkill beyond its constructor.
 */
using UnityEngine;

public class PiercingStrikeSkill : ICharacterSkill
{
    public PiercingStrikeSkill() : base()
    {

    }
}
