/*
 * Serializable initiative skill setting that adds nothing to the inherited fields.
 */
using UnityEngine;

[System.Serializable]
public class InfectSkillSetting : InitiativeSkillSetting
{
}
