/*
 * A plain skill that adds nothing to ICharacterSkill beyond its constructor.
 */
using UnityEngine;

public class PiercingPainSkill : ICharacterSkill
{
    public PiercingPainSkill() : base()
    {
    }
}
