using UnityEngine;

//玩家技能类 , 一等技能，简单自身血量提高
[System.Serializable]
public class CommandSkillSetting : SkillSetting
{
    //1级百分比
    public float m_HpIncreaseLevel1 = 0.05f;

    //2级百分比
    public float m_HpIncreaseLevel2 = 0.1f;

    //3级百分比
    public float m_HpIncreaseLevel3 = 0.15f;
}
