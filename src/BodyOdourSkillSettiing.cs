using UnityEngine;

//UN臭体，反弹伤害
[System.Serializable]
public class BodyOdourSkillSettiing : SkillSetting
{
    //1级百分比
    public float m_ReflectDamagePercentLevel1 = 0.05f;

    //2级百分比
    public float m_ReflectDamagePercentLevel2 = 0.1f;

    //3级百分比
    public float m_ReflectDamagePercentLevel3 = 0.15f;
}
