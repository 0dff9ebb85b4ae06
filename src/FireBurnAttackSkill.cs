/*
 * A lingering fire skill that can place several burning effects, small or large. Each one lasts
 * Duration and is registered for hit detection. All of them are kept in a list so Clear can delete
 * those still active.
 */
using UnityEngine;
using System.Collections.Generic;

//'火焰攻击技能
public class FireBurnAttackSkill : StaySkill
{
    private List<GameObject> mFireBurnList = new List<GameObject>();

    //火焰攻击
	public FireBurnAttackSkill()
	{
		
	}
	
	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
        mIgnoreDuration = true;
	}

    //创建特效
    public void CreateFireBurnSmall(GameUnit gameunit,Vector3 position)
    {
        // Each placement calls base.Start again before spawning its effect.
        base.Start(gameunit);

        //创建特效，特效的释放时间为持续时间的时间
        GameObject fireBurn = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_burning_small",
                                                               position + new Vector3(0, 0.2f, 0),
                                                               Duration, false, true, 1f);
        mFireBurnList.Add(fireBurn);

        //增加碰撞检测
        AddHitDetection(fireBurn, 99);
    }


    public void CreateFireBurn(GameUnit gameunit, Vector3 position)
    {
        base.Start(gameunit);

        //创建特效，特效的释放时间为持续时间的时间
        GameObject fireBurn = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_burning",
                                                                position,
                                                               gameunit.GetTransform().forward,
                                                               Duration, false, true);


        mFireBurnList.Add(fireBurn);
        //增加碰撞检测
        AddHitDetection(fireBurn, 99);
    }

    //清理
    public override void Clear()
    {
        base.Clear();
        
        foreach(GameObject g in mFireBurnList)
        {
            // Effects already destroyed or inactive are skipped; the list is emptied either way.
            if (g != null && g.activeSelf)
                VFXManager.GetInstance().DeleteObject(g);

        }

        mFireBurnList.Clear();
    }

}
