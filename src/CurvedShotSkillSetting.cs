/*
 * Serializable initiative skill setting holding a single half-angle in degrees, 45 by default.
 */
using UnityEngine;

[System.Serializable]
public class CurvedShotSkillSetting : InitiativeSkillSetting
{
    // 角度
    public float HalfAngleInDegrees = 45f;
}
