using UnityEngine;

//UN鼓舞
[System.Serializable]
public class EncourageSkillSetting : SkillSetting
{
    // 气力值阀值
    public float m_HpThreshold = 0.25f;

    //1级百分比
    public float m_DefensePowerIncreaseLevel1 = 0.1f;

    //2级百分比
    public float m_DefensePowerIncreaseLevel2 = 0.2f;

    //3级百分比
    public float m_DefensePowerIncreaseLevel3 = 0.3f;
}
